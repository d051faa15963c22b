/*
 * Moves one bug: while active it holds the rigidbody at mainVelocity, faces its heading, wraps
 * across screen edges and bounces off other bugs. Once BugsGameManager marks it deactive after a
 * match, it stops, spawns a trail, turns upside down and glides to the centre. When both bugs of
 * the pair arrive, the first is switched off. The second then flies to its colour's icon and
 * lights it, and on passing y -240 it switches itself off and clears the shared selection list.
 */
using UnityEngine;

public class BugsPlayer : MonoBehaviour 
{
	int             bugType;                  // set the bug type (orange,brown,red,etc)
	float           rotateSpeed = 12.0f;      // speed for rotating the collider
	public bool     deactive;
	float nextVelocity;
	public Vector3  mainVelocity; // save the mainspeed
	
	float dist;
	
	public GameObject     trailPrefab;
	private GameObject trail;
	void Start ()
	{
		
	}
	void Update () 
	{	
		foreach (Transform child in transform)
		{
			// Children are pinned to the bug's x and y at z -1 every frame, overriding any other
			// placement.
			child.position = new Vector3(transform.position.x,transform.position.y,-1);
		}
		
		// Reasserting mainVelocity each frame means contacts never change speed; only the
		// reflection in OnCollisionEnter alters the heading.
		if(rigidbody.velocity.x != mainVelocity.x ||  rigidbody.velocity.y != mainVelocity.y)
		{rigidbody.velocity = new Vector3(mainVelocity.x,mainVelocity.y,0);}
		
		FaceMovementDirection();
		
		// z is fixed at 180 every frame; the deactive branch below then moves the bug to z 5.
		transform.position = new Vector3(transform.position.x,transform.position.y,180);
		
		
		// Wrapping applies only to free-moving bugs: crossing x ±500 or y ±340 moves the bug to
		// the opposite edge.
		if(!deactive)
		{
		// positioning bugs in the screen
		if(transform.position.x < -500)
		{transform.position = new Vector3(500,transform.position.y, transform.position.z);}
		
		if(transform.position.x > 500)
		{transform.position = new Vector3(-500,transform.position.y, transform.position.z);}
		
		if(transform.position.y < -340)
		{transform.position = new Vector3(transform.position.x, 340, transform.position.z);}
		
		if(transform.position.y > 340)
		{transform.position = new Vector3(transform.position.x,-340, transform.position.z);}
		}
		
		if(deactive)
		{
			// Becoming a trigger stops further collisions, so nothing reflects the pair during the
			// flight.
			collider.isTrigger = true;
			
			transform.position = new Vector3(transform.position.x, transform.position.y,5);
			rigidbody.velocity = Vector3.zero;
			
			
			// The null check makes the trail spawn once, parented so it follows the bug.
			if(trail == null)
			{
				trail = (GameObject)Instantiate(trailPrefab, transform.position, transform.rotation);
				trail.transform.parent = this.transform;
			}
			
			transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(new Vector3(0, 0, 180)), 7.0f * Time.deltaTime);
			
			if((transform.localEulerAngles.z - 180) < 6)
			{
				if((transform.localEulerAngles.z - 180) > -6)
				{
				}
			}
			
			// Each bug stores its own distance to the centre here; the check below reads both
			// bugs' stored values.
			dist = Vector3.Distance(transform.position, new Vector3(0, 0, 5));
			
			// Both bugs of the pair must be within 0.4 of the centre before the first is switched
			// inactive: it is hidden there, as the pair meets, and that signals the second to head
			// for the icon.
			if(GameObject.Find("gamemanager").GetComponent<BugsGameManager>().bugsList[0].GetComponent<BugsPlayer>().dist < 0.4f && GameObject.Find("gamemanager").GetComponent<BugsGameManager>().bugsList[1].GetComponent<BugsPlayer>().dist < 0.4f)
			{
				GameObject.Find("gamemanager").GetComponent<BugsGameManager>().bugsList[0].active = false;
			}
			else
			if(GameObject.Find("gamemanager").GetComponent<BugsGameManager>().bugsList[0].active)
				transform.position = Vector3.Lerp(transform.position, new Vector3(0, 0, 5), 5.0f * Time.deltaTime);
		}
		
		if(deactive)
		{
			// An inactive object gets no Update, so from here on only the second bug of the pair
			// runs this branch.
			if(!GameObject.Find("gamemanager").GetComponent<BugsGameManager>().bugsList[0].active)
			{
				// The flag is raised on every frame of this flight, and the audio manager replays
				// the match clip each time it sees it.
				Camera.main.gameObject.GetComponent<BugsAudioManager>().playRightBugsSound=true;
				
				// Colour is read from the material name, which ends in (Instance) because
				// renderer.material returns a per-object copy.
				if(renderer.material.name == "bug_red (Instance)")
				{
					transform.position = Vector3.Lerp(transform.position, new Vector3(GameObject.Find("icon_bug_red").transform.position.x, GameObject.Find("icon_bug_red").transform.position.y, 5), 3.0f * Time.deltaTime);
					Color color = GameObject.Find("icon_bug_red").renderer.material.color;
					color.a = 1;
					GameObject.Find("icon_bug_red").renderer.material.color = color;
				}
				if(renderer.material.name == "bug_orange (Instance)")
				{
					transform.position = Vector3.Lerp(transform.position, new Vector3(GameObject.Find("icon_bug_orange").transform.position.x, GameObject.Find("icon_bug_red").transform.position.y, 5), 3.0f * Time.deltaTime);
					Color color = GameObject.Find("icon_bug_orange").renderer.material.color;
					color.a = 1;
					GameObject.Find("icon_bug_orange").renderer.material.color = color;
				}
				if(renderer.material.name == "bug_brown (Instance)")
				{
					transform.position = Vector3.Lerp(transform.position, new Vector3(GameObject.Find("icon_bug_brown").transform.position.x,GameObject.Find("icon_bug_red").transform.position.y, 5), 3.0f * Time.deltaTime);
					Color color = GameObject.Find("icon_bug_brown").renderer.material.color;
					color.a = 1;
					GameObject.Find("icon_bug_brown").renderer.material.color = color;
				}
				if(renderer.material.name == "bug_green (Instance)")
				{
					transform.position = Vector3.Lerp(transform.position, new Vector3(GameObject.Find("icon_bug_green").transform.position.x, GameObject.Find("icon_bug_red").transform.position.y, 5), 3.0f * Time.deltaTime);
					Color color = GameObject.Find("icon_bug_green").renderer.material.color;
					color.a = 1;
					GameObject.Find("icon_bug_green").renderer.material.color = color;
				}
				if(renderer.material.name == "bug_blue (Instance)")
				{
					transform.position = Vector3.Lerp(transform.position, new Vector3(GameObject.Find("icon_bug_blue").transform.position.x, GameObject.Find("icon_bug_red").transform.position.y, 5), 3.0f * Time.deltaTime);
					Color color = GameObject.Find("icon_bug_blue").renderer.material.color;
					color.a = 1;
					GameObject.Find("icon_bug_blue").renderer.material.color = color;
				}

				// Dropping below y -240 ends the flight; clearing the list here is what lets
				// BugsGameManager accept the next selection.
				if(transform.position.y < -240)
				{
					gameObject.active = false;
					GameObject.Find("gamemanager").GetComponent<BugsGameManager>().bugsList.Clear();
				}
			}
		}
	}
	
	/// <summary>
	/// Turns the bug so its up axis points against its velocity, eased by rotateSpeed × deltaTime.
	/// x and y rotation are zeroed first, and deactive bugs are left for the half-turn in Update.
	/// </summary>
	void FaceMovementDirection()
	{
		Vector3 v = rigidbody.velocity;
		v.z = 0;
		
		transform.localEulerAngles = new Vector3(0, 0, transform.localEulerAngles.z);
		if(!deactive)
		{transform.up = Vector3.Slerp(transform.up, -v.normalized, rotateSpeed * Time.deltaTime); }
	}
	
	void OnCollisionEnter (Collision coll)
	{
		// Only bug-to-bug collisions reflect the heading; any other contact is undone by the
		// velocity reset in Update.
		if(coll.collider.gameObject.tag == "Player")
		{
			foreach (ContactPoint contact in coll.contacts) 
			{
				// One reflection per collision, off the first contact's normal: reflecting once per
				// contact point would let two contacts with the same normal cancel the bounce.
				mainVelocity = Vector3.Reflect(mainVelocity,contact.normal); 
				break;
			}
		}
	}
}
