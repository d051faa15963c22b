/*
 * Turns pointer input in the SORT level into custom events on registered scene buttons. Each frame
 * it raycasts through the pointer, sorts the hits by ascending z and walks them in that order.
 * During the walk it sends MOUSE_OUT when hover leaves a button, stops at hit blockers, and drops
 * a selected inventory item on a button. It also sends MOUSE_DOWN, MOUSE_UP, CLICK and a
 * long-press MOUSE_OVER to objects registered through addMouseInteractiveObject.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using Assets.Scripts.Core;
using Assets.Scripts.Engine;

public class MouseInteractionModule : MonoBehaviour {
	/// <summary>
	/// Start creates this list, so registering objects before Start would find it null.
	/// </summary>
	private List<GameObject> _hit_objects;
	
	private Inventory _inventory;
	private SpriteManager _sprite_manager;
	private DialogueManager _dialogue_manager;
	private QuestManager _quest_manager;
	private SceneManager _scene_manager;
	private ResolutionManager _resolution_manager;
	
	/// <summary>
	/// _prev_hover_object is the last hover target; it is compared with the new one to decide when
	/// to send MOUSE_OUT.
	/// </summary>
	private GameObject _prev_hover_object = null;
	private GameObject _current_hover_object = null;
		
	/// <summary>
	/// Long-press state: seconds held since the last MOUSE_DOWN on a registered button, and whether
	/// this press has already fired MOUSE_OVER.
	/// </summary>
	float _touch_time;
	bool _is_touch_hint_shown;
	
	void Awake() {
		_sprite_manager = GameObject.Find("GameGlobals").GetComponent<SpriteManager>();
		_resolution_manager = GameObject.Find("GameGlobals").GetComponent<ResolutionManager>();
	}
	
	// Use this for initialization
	void Start () {
		_hit_objects = new List<GameObject>();
		_inventory = GameObject.Find("GameGlobals").GetComponent<Inventory>();
		_dialogue_manager = GameObject.Find("GameGlobals").GetComponent<DialogueManager>();
		_quest_manager = GameObject.Find("GameGlobals").GetComponent<QuestManager>();
		_scene_manager = GameObject.Find("GameGlobals").GetComponent<SceneManager>();
	}
	
	public void addMouseInteractiveObject(GameObject game_object) {
		_hit_objects.Add(game_object);
	}
	
	public void removeMouseInteractiveObject(GameObject game_object) {
		_hit_objects.Remove(game_object);
	}
	
	// Update is called once per frame
	void Update () {
		// Input is handled only while SORT is the loaded level and no scene load is in progress.
		if( Application.loadedLevelName != "SORT" ) {
			return;
		}

		if( _scene_manager != null && _scene_manager.scene_loading ) {
			return;
		}

		if(_hit_objects.Count>0) {
			Ray ray  = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit[] hits = Physics.RaycastAll(ray);
			int i = 0;
			
			if(hits.Length>0) {
				
				// Bubble sort by ascending z. Making hits.Length passes fully sorts the array,
				// e.g. z values 5, 1, 3 end as 1, 3, 5, so hits[0] is the smallest-z hit.
				for( int j = 0; j < hits.Length; j++ ) {
					for( i = 0; i < hits.Length - 1; ++i ) {
						if( hits[i].transform.position.z > hits[ i+1 ].transform.position.z ) {
							//replace in array
							RaycastHit temp_hit = hits[ i+1 ];
							hits[ i+1 ] = hits[i];
							hits[i] = temp_hit;
						}
					}
				}
				
				for( i = 0; i < hits.Length; ++i ) {
					RaycastHit hit_target  = hits[i];
					
					// Any hit with an enabled renderer becomes the hover target. If it differs
					// from the previous target, and that previous object has a Button, the
					// previous object gets MOUSE_OUT with its position.
					if( hit_target.collider.renderer.enabled == true ){
						_current_hover_object = hit_target.collider.gameObject;
						
						if( _current_hover_object != _prev_hover_object && _prev_hover_object != null ) {
							if( _prev_hover_object.GetComponent<Button>() != null ) {
								EventDispatcher event_dispatcher = _prev_hover_object.GetComponent<EventDispatcher>();
								Hashtable params_table = new Hashtable();
								params_table["x"] = _prev_hover_object.transform.position.x;
								params_table["y"] = _prev_hover_object.transform.position.y;
								params_table["z"] = _prev_hover_object.transform.position.z;

								BaseEvent evt = new BaseEvent( CUSTOM_EVENT.MOUSE_OUT.ToString(), params_table, _prev_hover_object);
								event_dispatcher.DispatchEvent(evt);
							}
						}
					}
					
					
					// A visible HIT_BLOCKER ends Update at once, so hits behind it are ignored.
					// Releasing over DialogueSceneSaperator with no item selected closes all
					// dialogues.
					if( hit_target.collider.renderer.enabled == true && hit_target.collider.gameObject.tag == "HIT_BLOCKER" ){
						// hit blocker
						if( hit_target.collider.gameObject.name == "DialogueSceneSaperator"
						   && _inventory._selected_inventory_item == null
						   && Input.GetMouseButtonUp(0) ) {
							_dialogue_manager.closeAllDialogues();
						}
						return;
					}
					
					
					// With an item selected, releasing over the frontmost hit starts a drop.
					if( Input.GetMouseButtonUp(0) && 
					   _inventory._selected_inventory_item != null &&
					   hit_target.collider.gameObject == hits[0].collider.gameObject ) {
						
						Vector3 new_touch_pos = ( Input.mousePosition );
						// The drop ray starts from a point raised by
						// Config.INVENTORY_ITEM_PICK_OFFSET_DEVICE, scaled by the y resolution
						// ratio, rather than from the pointer itself.
						new_touch_pos = new Vector3( new_touch_pos.x, new_touch_pos.y + (Config.INVENTORY_ITEM_PICK_OFFSET_DEVICE * _resolution_manager.y_resolution_ration), new_touch_pos.z );
						
						Ray drop_ray  = Camera.main.ScreenPointToRay( new_touch_pos );
						
						RaycastHit[] drop_hits = Physics.RaycastAll(drop_ray);
						
						for( int j = 0; j < drop_hits.Length; j++ ) {
							for( int k = 0; k < drop_hits.Length - 1; ++k ) {
								if( drop_hits[k].transform.position.z > drop_hits[ k+1 ].transform.position.z ) {
									//replace in array
									RaycastHit temp_hit = drop_hits[ k+1 ];
									drop_hits[ k+1 ] = drop_hits[k];
									drop_hits[k] = temp_hit;
								}
							}
						}
						
						// Only the first visible, textured Button in z order gets DROP_ITEM with
						// the item id; the quest manager is then told and the loop stops.
						foreach( RaycastHit drop_hit in drop_hits ) {
							if( drop_hit.collider.renderer.enabled == true && 
							   drop_hit.collider.renderer.material.mainTexture && 
							   drop_hit.collider.gameObject.GetComponent<Button>() != null ) {
								
								EventDispatcher event_dispatcher = drop_hit.collider.gameObject.GetComponent<EventDispatcher>();
								Hashtable params_table = new Hashtable();
								params_table["dropped_item_id"] = _inventory._selected_inventory_item._id;

								BaseEvent evt = new BaseEvent( CUSTOM_EVENT.DROP_ITEM.ToString(), params_table, drop_hit.collider.gameObject);
								event_dispatcher.DispatchEvent(evt);
								
								_quest_manager.onInventoryItemDroppedInTheScene();
								break;
							}
						}
					}
					
					
					if( hit_target.collider.renderer.enabled == true && hit_target.collider.renderer.material.mainTexture && hit_target.collider.gameObject.GetComponent<Button>() != null ) {
						// Events go only to the registered object that matches this hit. A
						// visible, textured Button that is not registered still ends the walk
						// below.
						foreach( GameObject obj in _hit_objects ) {
							if( hit_target.collider.gameObject == obj ) {
								EventDispatcher event_dispatcher = obj.GetComponent<EventDispatcher>();
								Hashtable params_table = new Hashtable();
								params_table["x"] = obj.transform.position.x;
								params_table["y"] = obj.transform.position.y;
								params_table["z"] = obj.transform.position.z;

								// Mouse Down
								if( Input.GetMouseButtonDown(0) ) {
									_touch_time = 0;
									_is_touch_hint_shown = false;
									
									// While an item is held, presses and releases on buttons
									// dispatch nothing here; the drop path above handles the
									// release.
									if( _inventory._selected_inventory_item == null ) {
										BaseEvent evt = new BaseEvent( CUSTOM_EVENT.MOUSE_DOWN.ToString(), params_table, obj);
										event_dispatcher.DispatchEvent(evt);
									}
								} else if( Input.GetMouseButtonUp(0) ) {
									if( _inventory._selected_inventory_item != null ) {
										//target button clicked
									} else {
										BaseEvent evt_mouse_up = new BaseEvent( CUSTOM_EVENT.MOUSE_UP.ToString(), params_table, obj);
										event_dispatcher.DispatchEvent(evt_mouse_up);

										BaseEvent evt_click = new BaseEvent( CUSTOM_EVENT.CLICK.ToString(), params_table, obj);
										event_dispatcher.DispatchEvent(evt_click);
									}
								} else {
									
								}
								
								// Each frame the button is held adds to _touch_time. Past
								// Config.SHOW_NAME_ON_TOUCH_PRESSED_TIME, MOUSE_OVER fires once
								// per press, because only mouse down resets the flag.
								if( Input.GetMouseButton(0) ) {
									
									_touch_time += Time.deltaTime;
									if( !_is_touch_hint_shown && _touch_time > Config.SHOW_NAME_ON_TOUCH_PRESSED_TIME  ) {
										_is_touch_hint_shown = true;
										
										BaseEvent evt = new BaseEvent( CUSTOM_EVENT.MOUSE_OVER.ToString(), params_table, obj);
										event_dispatcher.DispatchEvent(evt);
									}
								}
								break;
							}
						}
						
						// The first visible, textured Button hit ends the walk; any other hit only
						// advances the previous hover object.
						_prev_hover_object = _current_hover_object;
						break;
					} else {
						_prev_hover_object = _current_hover_object;
					}
				}						
			}
		}
	}
}
