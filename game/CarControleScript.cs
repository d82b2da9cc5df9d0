/*
 * Drives a touch-controlled physics car along a waypoint path and turns driving events into coins,
 * warnings and achievements. FixedUpdate applies rear-wheel torque and brake, tilt steering on the
 * front wheels, then recomputes `braked`; Update advances the waypoint index and derives
 * `currentSpeed` from `dataWheel`, which gates acceleration, braking and engine pitch. OnGUI first
 * runs CheckTimeDifference, which uses the time since the last "road" contact and the last
 * waypoint to raise warnings, coin penalties, an automatic brake and a teleport back to the stored
 * checkpoint. `braked` is shared: HandBrake and CheckTimeDifference write it and Drive reads it on
 * the next physics step. Collisions with objects named "Auto AI" add coins and count hits toward
 * achievement tiers.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
//Adds a new item under the Component menu.

[Serializable]
[AddComponentMenu("CarPhys/Scripts/Car Control Script")]

public class CarControleScript : MonoBehaviour
{

	public Vector3 centerOfMass;
	
	public WheelCollider dataWheel;
	public WheelCollider wheelFL;
	public WheelCollider wheelFR;
	public WheelCollider wheelRL;
	public WheelCollider wheelRR;
	
	public float lowestSteerAtSpeed = 50f;
	public float lowSpeedSteerAngel = 10f;
	public float highSpeedSteerAngel = 1f;
	public float decellarationSpeed = 30f;
	public float maxTorque = 50f;
	/// <summary>
	/// Speed in km/h, rounded to a whole number; it goes negative when `dataWheel` spins backwards.
	/// </summary>
	public float currentSpeed = 0f;
	public float topSpeed = 150f;
	public float maxReverseSpeed = 50f;
	public GameObject backLightObject;
	public Material idleLightMaterial;
	public Material brakeLightMaterial;
	public Material reverseLightMaterial;
	[HideInInspector]
	public bool braked = false;
	public float maxBrakeTorque = 100f;
	public Texture2D speedOMeterDial;
	public Texture2D speedOMeterPointer;
	public int []gearRatio;
	public GameObject collisionSound;
	public GameObject playerChantSound;
	public int minAnglePointer = -90;
	public int maxAnglePointer = 180;

	/// <summary>
	/// Seconds since the last counted hit; once it passes 5, Update clears isTimerActive so the
	/// next hit can count again.
	/// </summary>
	private float timer;
	
	private bool isTimerActive;

	public int coinsEarned;

	bool isOutsideRoad;

	bool isResettingPosition;

	bool isImposePenalty;

	float distanceCovered;

	/// <summary>
	/// Time of the latest "road" contact; the off-road warning, penalty and auto-brake all measure
	/// from it.
	/// </summary>
	float lastContactTime;

	Vector3 lastContactPosition;

	/// <summary>
	/// Time the car last reached a waypoint; CheckTimeDifference teleports the car once this is
	/// more than 7 seconds old.
	/// </summary>
	float lastCheckpointContactTime;

	Vector3 lastCheckpointContactPosition;

	Quaternion lastCheckpointContactRotation;

	public GameObject topBar;

	public TopBar topBarScript;

	/// <summary>
	/// Waypoint transforms in hierarchy order; currentPathObj indexes the one currently targeted.
	/// </summary>
	public UnityScript.Lang.Array path;
	public Transform pathGroup;
	public int currentPathObj = 0;
	public float maxSteer = 15.0f;
	public float distFromPath = 20.0f;

	public GUIStyle messageStyle;

	bool isSetToDisplayInstruction1;
	bool isSetToDisplayInstruction2;
	bool isSetToDisplayInstruction3;

	/// <summary>
	/// Counted hits on "Auto AI" cars; at most one is counted every 5 seconds.
	/// </summary>
	int hits;

	string[] arrResetMsgs;
	
	string[] arrWarningMsgs;

	string resetMsg;

	string warningMsg;
	
	public GameObject facebookObject;
	
	void Start () 
	{
		arrResetMsgs = new string[] { "PLEASE MAINTAIN THE COURSE OF THE RACE","YOUR POSITION IS RESET", 
			"PLEASE MAINTAIN THE COURSE", "PLEASE KEEP THE COURSE OF THE RACE",
			"PLEASE KEEP THE COURSE", "PLEASE STICK TO THE COURSE",
			"YOU DID NOT KEEP THE COURSE"
		};

		
		arrWarningMsgs = new string[] {
			"GET BACK TO THE ROAD OR YOU WILL BE FINED",
			"GET BACK TO THE ROAD OR YOU WILL BE PENALIZED",
			"YOU WILL LOSE COINS",
			"DON'T DRIVE OUTSIDE THE ROAD",
			"WHERE ARE YOU DRIVING?",
			"YO YO, NO NO, PLEASE DRIVE ON ROAD",
			"SAVE YOUR COINS BY DRIVING ON THE ROAD",
			"DRIVE ON THE ROAD",
			"OOPS... GET BACK TO THE ROAD",
			"WHERE ARE YOU DRIVING?",
			"DON'T LOSE YOUR VALUABLE COINS",
		};
		
		// The centre of mass is set in the rigidbody's local space; DrawGizmos marks this offset
		// in the editor.
		rigidbody.centerOfMass = centerOfMass;
		isTimerActive=false;
		distanceCovered=0;
		coinsEarned=0;
		hits=0;
		lastContactTime = Time.time;
		lastCheckpointContactTime = Time.time;

		if(topBar) {
			topBar.SendMessage("UpdateCoins",coinsEarned);
			topBarScript = (TopBar)topBar.GetComponent(typeof(TopBar));
		}

		// Font size scales with the screen, e.g. a 1080-pixel-high screen gives 60.
		messageStyle.fontSize = Screen.height/18;

		GetPath();

		StartCoroutine (DisplayInstructionsIfNeeded());
	}
	
	IEnumerator DisplayInstructionsIfNeeded()
	{
		bool isSetToDisplayInstructions = false;

		// Instructions show when the key is missing or holds anything other than 1, and the key is
		// set to 1 at once, so later starts skip them.
		if (PlayerPrefs.HasKey ("InstructionDisplayed")) 
		{
			int instructionDisplayed = PlayerPrefs.GetInt ("InstructionDisplayed");
			if(1 != instructionDisplayed)
			{
				isSetToDisplayInstructions = true;
				PlayerPrefs.SetInt ("InstructionDisplayed", 1);
			}
			else 
			{
				isSetToDisplayInstructions = false;
			}
		} 
		else 
		{
			isSetToDisplayInstructions = true;
			PlayerPrefs.SetInt ("InstructionDisplayed", 1);
		}

		if (isSetToDisplayInstructions) 
		{
			//add messages
			isSetToDisplayInstruction1 = true;
			isSetToDisplayInstruction2 = false;
			isSetToDisplayInstruction3 = false;
			// Each of the three instructions stays up for 4 seconds, 12 seconds in all, and OnGUI
			// shows them only when no reset or warning message is active.
			yield return new WaitForSeconds(4);
			
			isSetToDisplayInstruction1 = false;
			isSetToDisplayInstruction2 = true;
			isSetToDisplayInstruction3 = false;
			yield return new WaitForSeconds(4);
			
			isSetToDisplayInstruction1 = false;
			isSetToDisplayInstruction2 = false;
			isSetToDisplayInstruction3 = true;
			yield return new WaitForSeconds(4);
			
			isSetToDisplayInstruction1 = false;
			isSetToDisplayInstruction2 = false;
			isSetToDisplayInstruction3 = false;
			isSetToDisplayInstructions = false;
		}

	}

	void GetPath () 
	{
		//Retrieve all transforms of path objects
		Component[] arrayPath = pathGroup.GetComponentsInChildren(typeof(Transform));
		
		//Collect path objects, leaving out the group itself
		path = new UnityScript.Lang.Array();
		
		foreach (Transform i in arrayPath) 
		{
			if (i != pathGroup.transform) 
			{
				// Writing at index length appends, so the waypoint order follows the hierarchy
				// order returned above.
				path[path.length] = i;
			}
		}
	}
	
	void FixedUpdate () 
	{
		Drive();
		HandBrake();
		
		//Impose penalty when driving off the road
		if (isImposePenalty && coinsEarned>0) 
		{
			// Deducts one coin per physics step and stops at zero; at the default 0.02 s step that
			// is 50 coins a second.
			coinsEarned--;
			if(topBar)
				topBar.SendMessage("UpdateCoins",coinsEarned);
		}
	}

	void Update () 
	{
		GetSteer();
		BackLight();
		EngineSound();
		CalculateSpeed();
		timer += Time.deltaTime;
		
		if(timer>5)
			isTimerActive=false;
	}
	
	//Automatic Steering Section
	void GetSteer () 
	{
		//Get the localpostion of path objects
		Vector3 lpos = transform.InverseTransformPoint(new Vector3(((Transform)path[currentPathObj]).position.x,transform.position.y, ((Transform)path[currentPathObj]).position.z));
		
		//Use the localposition to optimize automatic steering toward the path objects
		float steer = maxSteer * (lpos.x / lpos.magnitude);
		
		//Increment path object index when distance from path object is within distFromPath
		if (lpos.magnitude <= distFromPath) 
		{
			currentPathObj++;

			// Integer division by race position, e.g. first place earns 50, third 16, fourth 12.
			coinsEarned+=50/topBarScript.playerPosition;
			topBar.SendMessage("UpdateCoins",coinsEarned);
			
			//If it reaches the finishing point then complete the race
			//and deactivate the playercar
			if (currentPathObj == path.length)
			{
				topBar.SendMessage("CompleteRace");
				gameObject.SetActive(false);
			}
			else 
			{
				// The stored checkpoint is the waypoint now targeted, not the one just reached.
				Transform checkPoint = ((Transform)path[currentPathObj]);
				lastCheckpointContactTime = Time.time;
				lastCheckpointContactPosition = checkPoint.position;
				lastCheckpointContactRotation = checkPoint.rotation;
				topBar.SendMessage("ReportPlayerCheckpoint", currentPathObj);
			}
			
		}
	}

	void CalculateSpeed () 
	{
		//Convert from RPM to Km/h
		currentSpeed = 6 * dataWheel.radius * dataWheel.rpm * 60 / 1000;
		
		//Round the value
		currentSpeed = Mathf.Round(currentSpeed); 
		
		//Calculate distance traveled , by multiply speed with the time
		distanceCovered += 6 * dataWheel.radius * dataWheel.rpm / 1000 / 1000;
	}

	void BackLight () 
	{
	}
	
	/// <summary>
	/// Runs before HandBrake, so braked still holds what CheckTimeDifference set in the last GUI
	/// pass. A right-half touch accelerates, a left-half one reverses while not braked.
	/// </summary>
	void Drive () 
	{
		float torque = 0;
		// With no touch the rear wheels get decellarationSpeed as a brake, so the car coasts down.
		float brake = decellarationSpeed;
		if (braked) 
			brake = maxBrakeTorque;
		else if (Input.touches.Length > 0) 
		{
			// A touch releases the brake; torque stops once speed reaches topSpeed forward or
			// -maxReverseSpeed backward.
			brake = 0;
			if (Input.touches[0].position.x >= Screen.width/2) 
			{
				if (currentSpeed < topSpeed)
					torque = maxTorque;
			} 
			else if (currentSpeed > -maxReverseSpeed)
				torque = -maxTorque;
		}
		wheelRL.motorTorque = torque;
		wheelRR.motorTorque = torque;
		wheelRL.brakeTorque = brake;
		wheelRR.brakeTorque = brake;
		// Steering follows the accelerometer's x axis, e.g. a tilt of 0.5 with maxSteer 15 gives
		// 7.5 degrees.
		wheelFL.steerAngle = maxSteer * Input.acceleration.x;
		wheelFR.steerAngle = maxSteer * Input.acceleration.x;
	}

	//Handbrake Section
	void HandBrake () 
	{
		//When the player presses the brake button 
		//the car is flagged as braked and the brake light is turned on
		if (currentSpeed > 0 && Input.GetButton("Brake")) 
		{
			braked = true;
			backLightObject.SetActive(true);
			Debug.Log("In C");
		} 
		else 
		{
			braked = false;
			backLightObject.SetActive(false);
		}
		
		// Touches override the button result; with no touches the button result stands.
		if (Input.touches.Length>1) 
		{
			// With two or more touches, either of the first two on the left half brakes while
			// moving forward.
			if(currentSpeed>0 && (Input.touches[0].position.x<Screen.width/2 || Input.touches[1].position.x<Screen.width/2)) 
			{
				braked = true;
				backLightObject.SetActive(true);
			} 
			else
			{
				braked = false;
				backLightObject.SetActive(false);
			}
		} 
		else if (Input.touches.Length > 0) 
		{
			// A left-half touch brakes while speed is above 0, so Drive only reverses with it once
			// the car has stopped or is already backing up.
			if(currentSpeed>0)
			if(Input.touches[0].position.x<Screen.width/2) 
			{
				braked = true;
				backLightObject.SetActive(true);
				return;
			}
			braked = false;
			backLightObject.SetActive(false);
		}
	}
	
	//Engine Sound Section
	void EngineSound () 
	{ 
		
		//Calculation the player gear 
		int gearNum = 0;
		// The gear is the index of the first ratio above the current speed, or the top gear above
		// the last ratio, so gearRatio must be in ascending order.
		for (; gearNum < gearRatio.Length - 1; gearNum++) 
		{
			// Example: ratios {20,50,90,150} at 60 km/h stop at index 2, giving limits 50 and 90
			// and a pitch of (60−50)/40+1 = 1.25.
			if (gearRatio[gearNum] > currentSpeed) break; 
		}
		
		//Calculate Upper and Lower speed limit 
		float upperGearLimit = 0;
		float lowerGearLimit = 0;
		
		if (gearNum == 0)
			lowerGearLimit = 0; 
		else lowerGearLimit = gearRatio[gearNum - 1];
		
		// gearNum never exceeds Length−1 after the loop, so for a non-empty array this always
		// reads a ratio.
		if (gearNum < gearRatio.Length)
			upperGearLimit = gearRatio[gearNum];
		
		//Linear calculation between lower and upper limit
		//which gives a value for the pitch ranging from 0 and 1
		float pitch = ((currentSpeed - lowerGearLimit) / (upperGearLimit - lowerGearLimit)) + 1;
		
		//Apply the calculated value to the audio pitch
		audio.pitch = pitch;
		
	}
	
	void OnGUI () 
	{
		
		// Runs before the messages are drawn, so they reflect the current contact timings.
		CheckTimeDifference();

		if(isResettingPosition)
		{
			GUI.Box (new Rect(0,Screen.height*0.14f,Screen.width,Screen.height/12),string.Empty);
			GUI.Label (new Rect(0,Screen.height*0.13f,Screen.width,Screen.height/10),resetMsg,messageStyle);
		}else 
		if(isOutsideRoad)
		{
			GUI.Box (new Rect(0,Screen.height*0.14f,Screen.width,Screen.height/12),string.Empty);
			GUI.Label (new Rect(0,Screen.height*0.13f,Screen.width,Screen.height/10),warningMsg,messageStyle);
		}
		else if(isSetToDisplayInstruction1)
		{
			GUI.Box (new Rect(0,Screen.height*0.14f,Screen.width,Screen.height/12),string.Empty);
			GUI.Label (new Rect(0,Screen.height*0.13f,Screen.width,Screen.height/10), "TAP ON THE RIGHT SIDE TO ACCELERATE",messageStyle);
		}
		else if(isSetToDisplayInstruction2)
		{
			GUI.Box (new Rect(0,Screen.height*0.14f,Screen.width,Screen.height/12),string.Empty);
			GUI.Label (new Rect(0,Screen.height*0.13f,Screen.width,Screen.height/10), "TAP ON THE LEFT SIDE TO BRAKE/REVERSE",messageStyle);
		}
		else if(isSetToDisplayInstruction3)
		{
			GUI.Box (new Rect(0,Screen.height*0.14f,Screen.width,Screen.height/12),string.Empty);
			GUI.Label (new Rect(0,Screen.height*0.13f,Screen.width,Screen.height/10), "TILT THE DEVICE TO STEER",messageStyle);
		}
	}
	
	void OnCollisionEnter (Collision other) 
	{

		if (other.transform != transform) 
		{
			if (other.contacts.Length != 0) 
			{
				for(int i=0; i<other.contacts.Length;i++)
				{
					// A sound is spawned for every contact point and parented to the car so it
					// moves with it.
					GameObject sound = (GameObject)Instantiate(collisionSound, other.contacts[i].point, Quaternion.identity);
					sound.transform.parent=transform;

					if(other.transform.name=="Auto AI")
					{
						// Added once per contact point, so a collision reporting three contacts
						// with an "Auto AI" car gives 45 coins.
						coinsEarned+=15;
						
						if(topBar)
							topBar.SendMessage("UpdateCoins",coinsEarned);
					}
					
					// Setting isTimerActive on the first contact makes the remaining contacts of
					// the same collision skip this block.
					if(other.transform.name=="Auto AI" & isTimerActive==false)
					{
						GameObject playerChant = (GameObject)Instantiate(playerChantSound, other.contacts[i].point, Quaternion.identity);
						playerChant.transform.parent=transform;
						
						isTimerActive=true;
						timer=0;
						hits++;
						string achievementId = null;
						bool awardAchievement = false;
						
						// Each counted hit reports the highest tier reached, so lower tiers are
						// reported only on the hits before the next threshold.
						if(hits>=50)
						{
							achievementId = "<ACHIEVEMENT_ID_DANGEROUS_FELLOW>";
							awardAchievement = true;
						}
						else if(hits>=20)
						{
							achievementId = "<ACHIEVEMENT_ID_RAMPAGE>";
							awardAchievement = true;
						}
						else if(hits>=10)
						{
							achievementId = "<ACHIEVEMENT_ID_DUSH_DASH>";
							awardAchievement = true;
						}
						else if(hits>=5)
						{
							if(facebookObject)
								facebookObject.SetActive(true);

							achievementId = "<ACHIEVEMENT_ID_DASHING_MAMA>";
							awardAchievement = true;
						}
						else if(hits>=1)
						{
							achievementId = "<ACHIEVEMENT_ID_FIRST_HIT>";
							awardAchievement = true;
						}

						if(awardAchievement)
						{
							// The achievement goes to both services, each only when its user is
							// signed in.
							if (GoogleGPGS.Instance().IsUserLoggedIn())
								GoogleGPGS.Instance().UnlockAchievement(achievementId);

							if (Social.localUser.authenticated) 
								Social.ReportProgress(achievementId, 100.0, (bool result) => {
									Debug.Log(result ? "Reported achievement" : "Failed to report achievement");
								});
						}
					}


				}
			}
		}
	}

	void OnCollisionStay (Collision other) 
	{
		// Skipped while the game is paused, so no coins accrue or contact times refresh.
		if(Time.timeScale==0) 
			return;

		if(other.transform.name=="Auto AI")
		{
			// Adds one coin per OnCollisionStay callback while touching an "Auto AI" car.
			coinsEarned+=1;

			if(topBar)
				topBar.SendMessage("UpdateCoins",coinsEarned);
		}

		if(other.transform.name=="road") 
		{
			lastContactTime = Time.time;
			lastContactPosition=other.contacts[0].point;
		}
	}

	void CheckTimeDifference () 
	{
		//When user drives off the path...display warning message
		if(Time.time - lastContactTime > 2) 
		{
			// A warning is picked only when the car first leaves the road, so the text stays put
			// while it is off the road.
			if(!isOutsideRoad) 
				warningMsg = arrWarningMsgs[UnityEngine.Random.Range(0,arrWarningMsgs.Length)];
			isOutsideRoad = true;
		} 
		else 
		{
			isOutsideRoad = false;
		}

		//Penalize the user by deducting the coins...
		if(Time.time - lastContactTime > 4) 
		{
			isImposePenalty=true;
		} 
		else 
		{
			isImposePenalty=false;
		}

		//Automatically brake before re-positioning the user
		if(Time.time - lastContactTime > 5) 
		{
			// Sets the brake after 5 seconds off the road; HandBrake resets `braked` after Drive
			// has read it, so this is set again on each GUI pass while off the road.
			braked=true;
		}

		//Reset the position to the last checkpoint
		if((Time.time - lastCheckpointContactTime > 7) && (currentPathObj != 0)) 
		{
			// The car is placed 0.5 units above the stored point.
			transform.position = new Vector3(lastCheckpointContactPosition.x, lastCheckpointContactPosition.y+0.5f, lastCheckpointContactPosition.z);
			transform.rotation = lastCheckpointContactRotation;
			braked=false;
			// Restarting the checkpoint clock stops the reset from repeating on the next GUI pass.
			lastCheckpointContactTime = Time.time;
			StartCoroutine(FlickerObject());
		}
	}
	
	IEnumerator FlickerObject()
	{
		Debug.Log (GetComponentsInChildren (typeof(Renderer)));
		
		Component[] renderersList = GetComponentsInChildren (typeof(Renderer));
		isResettingPosition=true;
		resetMsg = arrResetMsgs[UnityEngine.Random.Range(0,arrResetMsgs.Length)];
		// Ten cycles of 0.1 s hidden and 0.05 s shown make the flicker last 1.5 seconds, during
		// which OnGUI shows resetMsg.
		for(int i=0;i<10;i++)
		{
			foreach(Renderer rend in renderersList)
			{
				rend.enabled=false;
			}
			yield return new WaitForSeconds(0.1f);
			foreach(Renderer rend in renderersList)
			{
				rend.enabled=true;
			}
			yield return new WaitForSeconds(0.05f);
		}
		isResettingPosition=false;
	}

	void OnDrawGizmos ()
	{
		Gizmos.color = Color.white;
		Gizmos.DrawWireSphere(transform.position+centerOfMass,0.1f);
	}
}
