/*
 * Loads textures from Unity Resources by path: a whole sheet, a single frame, or every frame of a
 * cinematic listed by SceneInfoXMLReader. Names carrying a four-character extension are trimmed
 * before Resources.Load, and each loaded texture is renamed to the part after the last slash. The
 * two coroutines pass their textures to a Sprite or MovieSprite component on the given object when
 * there is one.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class SpriteLoader {

	public Texture2D _sprite_sheet;
	
	public event spriteLoadComplete spriteLoadCompleteEvent;
	
	private void Awake() { }
	
	private void Start() { }
	
	private void Update() { }
	
	public Texture2D getSpriteSheet(string sprite_path) {
		
		Object obj = Resources.Load(sprite_path, typeof(Texture2D));
		_sprite_sheet = (Texture2D)obj;
		this.unloadAsset(obj);
		
		// Raised after the sheet is stored in _sprite_sheet, so listeners already see the new
		// value.
		if(this.spriteLoadCompleteEvent != null) {
			this.spriteLoadCompleteEvent();
		}
		
		return _sprite_sheet;
	}
	
	public Texture2D getSprite(JsonData json_data, string spriteName) {
		
		Texture2D frame_texture;
		string name_only;
		
		// Drops the last four characters, e.g. "Sprites/hero.png" becomes "Sprites/hero"; names
		// shorter than four characters throw.
		name_only = spriteName.Substring(0, spriteName.Length - 4);
		
		Object obj = Resources.Load(name_only);
		frame_texture = (Texture2D)obj;
		this.unloadAsset(obj);
		// With no slash LastIndexOf gives -1, so the whole name, extension included, is kept.
		string texture_name = spriteName.Substring(spriteName.LastIndexOf('/') + 1);
		frame_texture.name = texture_name;
		
		return frame_texture;
	}
	
	public IEnumerator loadSprite(string sprite_name, GameObject sprite_object) {
		
		string name_only = sprite_name.Substring(0, sprite_name.Length - 4);
		
		Object obj = Resources.Load(name_only);
		Texture2D sprite_texture = (Texture2D)obj;
		this.unloadAsset(obj);
		
		// The first step hands the texture to the caller; naming it and setting it on the Sprite
		// happen only when the coroutine resumes.
		yield return sprite_texture;
		
		string texture_name = sprite_name.Substring(sprite_name.LastIndexOf('/') + 1);
		sprite_texture.name = texture_name;
		
		if(sprite_object != null) {
			Sprite sprite = sprite_object.GetComponent<Sprite>();
			sprite.setTexture(sprite_texture);
		}
	}
	
	public IEnumerator loadMovieSprite(string movie_name, GameObject sprite_object) {
		
		SceneInfoXMLReader xml_reader = new SceneInfoXMLReader();
		CinematicsStruct cinematics_info = new CinematicsStruct();
		
		cinematics_info = xml_reader.getCinematicsOfMovie(movie_name);
		
		Dictionary<string, Texture2D> cinematics_frame_list = new Dictionary<string, Texture2D>();
		
		foreach (CinematicsFrameStruct frame in cinematics_info._cinematic_frames) {
			Object obj = Resources.Load("Videos/" + movie_name + "/" + frame._frame_name);
			Texture2D frame_texture = (Texture2D)obj;
			this.unloadAsset(obj);
			
			// For a repeated frame name, the first loaded texture is kept.
			if( !cinematics_frame_list.ContainsKey(frame._frame_name) ) {
				cinematics_frame_list.Add(frame._frame_name, frame_texture);
			}
		}
		
		MovieSprite movie_sprite = null;
		
		if(sprite_object != null) {
			movie_sprite = sprite_object.GetComponent<MovieSprite>();
		}
		
		if(movie_sprite != null) {
			movie_sprite.setCinematics(cinematics_frame_list);
		}
		
		yield return null;
	}
	
	private void unloadAsset(Object obj) {
	}
	
	private struct SpriteInfo {
		public int x;
		public int y;
		public int w;
		public int h;
	}
}
