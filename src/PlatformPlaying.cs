/*
 * Moves a 2D platform along a waypoint route loaded from an XML resource, and carries the player
 * with it. Start loads the route into platform and then either starts at once or, when
 * startOnTouch is 1, waits for the player to enter its trigger. While play is set, Update calls
 * Playing each frame. Playing first handles arrival at a waypoint (pause, then advance, turn back
 * or head home) and then steps toward nextPos. isLastStep_goToStart glides back to waypoint 0 and
 * then stops or restarts, depending on loop. The collision callbacks switch the collider between
 * trigger and solid by the player's height, and parent the player so it rides along.
 */
using UnityEngine;
using System.Xml;  

public class PlatformPlaying : MonoBehaviour 
{
	public GameObject player;

	/// <summary>
	/// First number in the resource name that LoadParameters builds; for example 2 with item 7
	/// gives "Level_2_platformNumOnMap_7".
	/// </summary>
	public int LevelNumForLoadResources;

	/// <summary>
	/// Route and flags filled by LoadParameters; waypoints are indexed by list position, with index
	/// 0 as the start and home point.
	/// </summary>
	public ItemPlatform platform = new ItemPlatform();

	private bool play;
	/// <summary>
	/// currentPos is the last waypoint reached (it is -1 for a moment after a reverse pass ends);
	/// nextPos is the waypoint being moved toward.
	/// </summary>
	private int currentPos;					
	private int nextPos;					
	/// <summary>
	/// True while gliding back to waypoint 0 after the last waypoint; Playing then hands every
	/// frame to isLastStep_goToStart.
	/// </summary>
	private bool isLastStep;				
	private bool goReverse;					

	/// <summary>
	/// Seconds left in the current waypoint pause; 0 means no countdown is running.
	/// </summary>
	private float tmpTimerValue;
	private bool paused;

	public bool boolPlay
	{
		get
		{
			return play;
		}
		protected set
		{
			play = value;
		}
	}

	void LoadParameters ()
	{
		XmlDocument xdoc = new XmlDocument(); 
		string path = "Level_"+LevelNumForLoadResources+"_platformNumOnMap_"+GetComponent<Item>().itemNumOnMap.ToString();
		TextAsset	textAsset	=	Resources.Load (path) as TextAsset;
		xdoc.LoadXml(textAsset.text);//xml 파일 읽기
		// Each child of a top-level node is a platform entry, and only the entry whose NumOnMap
		// matches this item is read.
		XmlNodeList nodes = xdoc.ChildNodes;
		foreach (XmlNode root in nodes) 
		{
			foreach (XmlNode platformNode in root.ChildNodes) 
			{
				if (platformNode.Attributes["NumOnMap"].Value == GetComponent<Item> ().itemNumOnMap.ToString()) 
				{
					platform.loop = int.Parse (platformNode.Attributes ["loop"].Value);
					platform.reverse = int.Parse (platformNode.Attributes ["reverse"].Value);
					platform.startOnTouch = int.Parse (platformNode.Attributes ["startOnTouch"].Value);

					// Each child node of the matching entry becomes one waypoint, appended in file
					// order, and that order is the travel order.
					foreach (XmlNode waypointNode in platformNode) 
					{
						ItemPlatform.Params waypoint = new ItemPlatform.Params (0, 0, 0, 0, 0);
						waypoint.num = int.Parse (waypointNode.Attributes ["num"].Value);
						// The level data writes numbers with a dot, so they are read the same way
						// whatever the device's locale.
						waypoint.xPos = float.Parse (waypointNode.Attributes ["xPos"].Value, System.Globalization.CultureInfo.InvariantCulture);
						waypoint.yPos = float.Parse (waypointNode.Attributes ["yPos"].Value, System.Globalization.CultureInfo.InvariantCulture);
						waypoint.speedValue = float.Parse (waypointNode.Attributes ["speedValue"].Value, System.Globalization.CultureInfo.InvariantCulture);
						waypoint.pauseValue = float.Parse (waypointNode.Attributes ["pauseValue"].Value, System.Globalization.CultureInfo.InvariantCulture);
						platform.itemParams.Add (waypoint);
					}
				}
			}
		}
	}

	void Start () 
	{		
		LoadParameters ();

		// With startOnTouch 1, OnTriggerEnter2D starts the platform when the player touches it.
		if (platform.startOnTouch == 0) 
		{
			Play ();
		}
	}

	float GetSpeed()
	{
		// A speedValue of 0 means the default of 1 unit per second; otherwise the speed is
		// speedValue/5 units per second, so 10 at deltaTime 0.02 moves 0.04 this frame. The speed
		// of the target waypoint nextPos is used.
		float speed = Time.deltaTime;

		if (platform.itemParams [nextPos].speedValue != 0) 
		{
			speed = (platform.itemParams [nextPos].speedValue / 5) * Time.deltaTime;
		}

		return speed;		
	}

	//END
	void isLastStep_goToStart()
	{
		isLastStep = true;


		// With loop 0 the platform stops on waypoint 0 after the glide home; with any other value
		// it restarts the route from there.
		if (platform.loop == 0) 
		{
			var speed = GetSpeed ();
			// Dividing the frame's distance by the distance left makes Lerp move exactly that many
			// units. Once the remainder is shorter, t exceeds 1, Lerp clamps it and the platform
			// lands exactly on the waypoint, which the exact == checks rely on.
			float step = speed / Vector3.Distance (transform.localPosition, new Vector3( platform.itemParams[0].xPos, platform.itemParams[0].yPos, transform.localPosition.z));
			transform.localPosition = Vector3.Lerp (transform.localPosition, new Vector3( platform.itemParams[0].xPos, platform.itemParams[0].yPos, transform.localPosition.z), step);
			if (transform.localPosition.x == platform.itemParams [0].xPos) 
			{
				if (transform.localPosition.y == platform.itemParams [0].yPos) 
				{
					isLastStep = false;
					Stop ();
				}
			}
		} 
		else //REPEAT
		{
			var speed = GetSpeed ();
			float step = speed / Vector3.Distance (transform.localPosition, new Vector3( platform.itemParams[0].xPos, platform.itemParams[0].yPos, transform.localPosition.z));
			transform.localPosition = Vector3.Lerp (transform.localPosition, new Vector3( platform.itemParams[0].xPos, platform.itemParams[0].yPos, transform.localPosition.z), step);
			if (transform.localPosition.x == platform.itemParams [0].xPos) 
			{
				if (transform.localPosition.y == platform.itemParams [0].yPos) 
				{

					// Stop clears the pause timer and Play resets the indices, so the next pass
					// starts fresh from waypoint 0.
					Stop ();

					isLastStep = false;
					Play ();
				}
			}
		}
	}

	public void Play()
	{
		// Playing reads itemParams[1], so the route needs at least two waypoints.
		nextPos = 1;
		currentPos = 0;

		transform.localPosition = new Vector3( platform.itemParams[0].xPos, platform.itemParams[0].yPos, transform.localPosition.z);

		play = true;
	}

	public void Stop()
	{
		play = false;

		tmpTimerValue = 0;

		transform.localPosition = new Vector3( platform.itemParams[0].xPos, platform.itemParams[0].yPos, transform.localPosition.z);
	}

	void GoReverse()
	{
		goReverse = true;

		// Walks back one waypoint. With three waypoints, arriving at 2 gives current 1/next 1, and
		// arriving at 1 gives 0/0. Arriving at 0 gives current -1 and ends reverse; Playing then
		// finds the platform on waypoint 0 again and sets 0/1 to go forward.
		currentPos--;
		if (currentPos != -1) 
		{
			nextPos--;
		} 
		else if (currentPos == -1)
		{
			goReverse = false;
		}
	}

	void PauseIn(float Value)
	{
		// A Value above 0 starts or continues a countdown: the first call loads it, and later
		// calls from Playing pass the remaining time back in. For example, 1.5 s at deltaTime 0.5
		// ends on the third call.
		if (Value > 0) 
		{
			paused = true;
			if (tmpTimerValue == 0) 
			{
				tmpTimerValue = Value;
			}

			tmpTimerValue -= Time.deltaTime;

			if (tmpTimerValue <= 0) 
			{
				paused = false;
				tmpTimerValue = 0;
			}
		} 
		else
		{
			paused = false;
			tmpTimerValue = 0;
		}
	}

	void Playing()
	{
		if (!paused) 
		{
			if (!isLastStep) 
			{
				//First pos
				if (transform.localPosition.x == platform.itemParams [0].xPos) {
					// The pause of waypoint 0 applies here only at the start of a forward pass,
					// while currentPos is 0.
					if (transform.localPosition.y == platform.itemParams [0].yPos && currentPos == 0 && platform.itemParams[0].pauseValue != 0) 
					{
						PauseIn (platform.itemParams [0].pauseValue);
					}
				}

				//Other pos
				if (transform.localPosition.x == platform.itemParams [nextPos].xPos) 
				{
					if (transform.localPosition.y == platform.itemParams [nextPos].yPos) 
					{
						if (platform.itemParams[nextPos].pauseValue != 0)
						{
							PauseIn (platform.itemParams [nextPos].pauseValue);
						}

						// With reverse 0 the platform runs to the last waypoint and then glides
						// home. With three waypoints, reaching 1 sets 1/2, and reaching 2 sets
						// current to 2 and hands over to isLastStep_goToStart.
						if (platform.reverse == 0) 
						{
							currentPos++;
							if (platform.itemParams.Count - 1 != currentPos) 
							{
								nextPos++;
							}
							if (platform.itemParams.Count - 1 == currentPos) 
							{
								isLastStep_goToStart ();
							}
						} 
						else 
						{
							// This branch never calls isLastStep_goToStart, so loop has no effect
							// here and the platform runs back and forth until stopped.
							if (goReverse == false)
							{
								currentPos++;
								if (platform.itemParams.Count - 1 != currentPos) 
								{
									nextPos++;
								}
								else if (platform.itemParams.Count - 1 == currentPos) 
								{
									GoReverse ();
								}
							}
							else
							{
								GoReverse ();
							}
						}
					}
				}

				//GO TO POSITION !
				var speed = GetSpeed ();
				// Uses the same distance-based step as the glide home, aimed at nextPos.
				float step = speed / Vector3.Distance (transform.localPosition, new Vector3( platform.itemParams[nextPos].xPos, platform.itemParams[nextPos].yPos, transform.localPosition.z));
				transform.localPosition = Vector3.Lerp (transform.localPosition, new Vector3( platform.itemParams[nextPos].xPos, platform.itemParams[nextPos].yPos, transform.localPosition.z), step);

			} 
			else  
			{
				isLastStep_goToStart ();
			}
		} 
		else 
		{
			// While paused only the countdown advances, and the platform does not move.
			PauseIn (tmpTimerValue);
		}
	}

	void OnTriggerEnter2D(Collider2D col)
	{
		if (!play & platform.startOnTouch == 1 & col.transform.tag == "Player") 
		{
			Play ();
		}			

		// A player at or below the platform's centre makes the collider a trigger so they can pass
		// through; a player above it makes the collider solid to stand on.
		if (col.transform.tag == "Player" & col.transform.position.y <= transform.position.y)
		{
			GetComponent<Collider2D>().isTrigger = true;
		}
		else if (col.transform.tag == "Player" & col.transform.position.y > transform.position.y)
		{
			GetComponent<Collider2D>().isTrigger = false;
		}

		if (col.transform.tag == "Player") 
		{
			// Parenting the object in the player field makes it follow the platform's
			// localPosition changes; the exit callbacks unparent it.
			player.transform.SetParent (transform);
		}


	}

	void OnTriggerExit2D(Collider2D col)
	{
		if (col.transform.tag == "Player") 
		{
			player.transform.SetParent (null);
		}
	}

	void OnCollisionEnter2D(Collision2D col)
	{
		if (col.transform.tag == "Player") 
		{
			player.transform.SetParent (transform);
		}
	}

	void OnCollisionExit2D(Collision2D col)
	{
		// Uses the same height test as trigger entry, so the collider state is set again as the
		// player leaves.
		if (col.transform.tag == "Player" & col.transform.position.y <= transform.position.y)
		{
			GetComponent<Collider2D>().isTrigger = true;
		}
		else if (col.transform.tag == "Player" & col.transform.position.y > transform.position.y)
		{
			GetComponent<Collider2D>().isTrigger = false;
		}

		if (col.transform.tag == "Player") 
		{
			player.transform.SetParent (null);
		}
	}

	void Update ()
	{
		if(play)
		{
			Playing ();
		}
	}
}
