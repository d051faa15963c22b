using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Coconut mini-game state, on "Revolving_stone_position detect", the parent of "Revolving_stone".
/// A press on the coconut icon takes a coconut out for DragCoconut to carry. A coconut broken while
/// the stone rests at one of the snapAngle yaws fills waterLevels[previousT]; DragCoconut then
/// parents that level to "Revolving_stone" (a filled level is one with a parent) and calls
/// CheckEndGame, which turns the stone on to the next empty level. The game is won when every
/// level is filled.
/// </summary>
public class CoconutGameManager : MonoBehaviour
{
	public GameObject[] waterLevels;
	public int previousT;
	public List<float> snapAngle = new List<float>();
	/// <summary>
	/// True while the stone turns; DragCoconut refuses a pickup meanwhile.
	/// </summary>
	public bool rotating;
	/// <summary>
	/// Degrees per second by which the stone turns.
	/// </summary>
	public float _turn_speed = 90f;

	private bool _is_game_over;
	private float _yaw;
	private float _target_yaw;

	void Start()
	{
		_yaw = transform.localEulerAngles.y;
	}

	void Update()
	{
		if (rotating)
		{
			_yaw = Mathf.Min(_yaw + _turn_speed * Time.deltaTime, _target_yaw);
			transform.localEulerAngles = new Vector3(0f, _yaw, 0f);
			rotating = _yaw < _target_yaw;
		}
		else if (Input.GetMouseButtonDown(0) && !_is_game_over)
		{
			takeCoconut();
		}
	}

	/// <summary>
	/// A press on the coconut icon ("Coconut_fake_icon") while the hint is closed takes a coconut
	/// out: the icon and its count ("x5") hide, the count goes one down, and "Coconut" shows in
	/// the icon's place for DragCoconut to pick up.
	/// </summary>
	private void takeCoconut()
	{
		RaycastHit hit;
		if (!Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit) || hit.collider.gameObject.name != "Coconut_fake_icon")
		{
			return;
		}
		if (GameObject.Find("?").GetComponent<MiniGameHint>().activeB)
		{
			return;
		}
		hit.collider.gameObject.renderer.enabled = false;
		hit.collider.enabled = false;
		GameObject count_icon = GameObject.Find("x5");
		count_icon.renderer.enabled = false;
		count_icon.GetComponent<CoconutInventoryIcon>().appripiateTexture--;
		GameObject coconut = GameObject.Find("Coconut");
		coconut.renderer.enabled = true;
		coconut.collider.enabled = true;
	}

	/// <summary>
	/// Ends the game once every level is filled; otherwise previousT moves to the first level still
	/// empty and the stone turns on to that level's snap angle.
	/// </summary>
	public void CheckEndGame()
	{
		for (int i = 0; i < waterLevels.Length; i++)
		{
			if (waterLevels[i].transform.parent == null)
			{
				previousT = i;
				_target_yaw = snapAngle[i];
				rotating = true;
				return;
			}
		}
		gameOver();
	}

	/// <summary>
	/// The solved state shown on a skip: every level filled and turning with the stone.
	/// </summary>
	public void showFinalStateOFMiniGame()
	{
		_is_game_over = true;
		Transform stone = GameObject.Find("Revolving_stone").transform;
		foreach (GameObject water_level in waterLevels)
		{
			if (water_level.transform.parent == null)
			{
				water_level.animation.Play("Take 001");
				water_level.transform.parent = stone;
			}
		}
	}

	/// <summary>
	/// Shows the mini-game end animation where MiniGameController's skip does; at its end the
	/// animation tells the controller the game is won.
	/// </summary>
	private void gameOver()
	{
		if (_is_game_over)
		{
			return;
		}
		_is_game_over = true;
		MiniGameController controller = GameObject.FindGameObjectWithTag(Config.MINIGAME_GAME_OBJECT_TAG).GetComponent<MiniGameController>();
		GameObject end_anim = (GameObject)Instantiate(controller._mini_game_end_animation, new Vector3(-0.08f, 0.1153774f, 0.06074278f), Quaternion.Euler(45.10715f, 272.026f, 0.5823364f));
		end_anim.transform.localScale = new Vector3(0.3f, 0.0001f, 0.2f);
	}
}
