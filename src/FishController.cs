/*
 * Drives the player shark. Each frame, Update reads either an on-screen joystick or the device
 * tilt, turns that input into yaw and pitch, and pushes the body forward. FixedUpdate keeps the
 * body inside a fixed box of world bounds, plays out a leap that starts above y 138, and pushes
 * the body after a sinking-boat hit. The collision and trigger handlers eat fish, throw people off
 * boats, spawn wood and blood effects, and call the health bar on bullet or mine contact.
 * LevelComplete or LevelFail moves the GameManager into CAMERAROTATION; Update then orbits the
 * camera and reports success or failure from the flag those calls set.
 */
using UnityEngine;

public class FishController : MonoBehaviour {
	
	/// <summary>
	/// Degrees turned so far by the end-of-level camera orbit. The orbit stops once this passes
	/// 500.
	/// </summary>
	float rotate = 0;
	/// <summary>
	/// Set once the orbit passes 500 degrees. The level then ends in that same frame without
	/// waiting for a tap.
	/// </summary>
	bool isCompleteRotation;
	float rotationAngle;
	GameObject emptyBody;
	/// <summary>
	/// Becomes true during the end-of-level orbit. While false, on any level but 1 and in GAMEPLAY,
	/// Update drifts the body forward at 5.2 units per second.
	/// </summary>
	public bool isforwardstatus = false;
	int fishEatenCount = 0;
	Vector3 prePos;
	Vector3 nextPos;
	float speed = 0;
	
	/// <summary>
	/// The forward, move and attack flags are one-shot. They are set from outside, and the matching
	/// method starts the tutorial (or hides the attack panel) once and then clears the flag.
	/// </summary>
	public bool tutorialforwardstate = false;
	public bool tutorialmovestate = false;
	public bool tutorialattackstate = false;
	public bool tutorialMoveUpward = false;
	public bool tutorialDownUpward = false;
	
	//Variables for Rotor
	private const float RotorSpeed 	   = 55.0f;
	
	//Variables for controls
	private const float timeFactor         = 0.6f;
	private float shakeAmount              = 0.2f;
	private float decreaseFactor           = 5;
	
	//Variables for the forward motion
	private float forwardAcceleration      = 0.995f;
	/// <summary>
	/// Cap on the smoothed forward value in accMoveForward. With translateFactorY at 0.25, the step
	/// per call tops out at 0.25 × 0.8 = 0.2 units.
	/// </summary>
	public const float maxTranslation  = 0.8f;
	/// <summary>
	/// Scale from the smoothed forward value to distance per call. Start resets it to 0.25 and
	/// speedChange rescales it. Being static, it is shared across all instances of this class.
	/// </summary>
	public static float translateFactorY   = 0.15f;
	/// <summary>
	/// Tilt y reading treated as neutral. Start and recalibrate capture it, and tilt control
	/// subtracts it from every reading.
	/// </summary>
	private float calibrationFactorY;
	public const float defaultSpeed = 0.8f;
	public const float attackSpeed = 2.0f;
	
	//Variables for left and right motion
	private float manJump				   = 200f;
	private const float translateFactorZ   = 0.4f;
	private float accMaxTranslation        = 1.0f;
	private float translateTiltFactor	   = 5.0f;
	
	//Variables for Pitch
	private const float maxPitch   	       = 2.0f;
	/// <summary>
	/// Degrees of pitch per unit of smoothed tilt. Because the tilt is capped at maxPitch 2, the
	/// pitch set by rotationYAxisTypeB stays within ±220.
	/// </summary>
	private const float pitchTiltFactor    = 110f;
	private const float cameraPitchFactor  = 30f; 
	
	//Variables for left and right yaw
	private const float maxRotation        = 1.0f;
	private const float tiltFactorX        = 10f;
	private const float tiltFactorY        = 20.0f;
	/// <summary>
	/// Joystick yaw rate. An x value of 1 turns the body 50 degrees per second about world up.
	/// </summary>
	private const float tiltFactorZ        = 50.0f;
	/// <summary>
	/// Tilt yaw per frame: the smoothed value, capped at ±1, times 2.2 degrees.
	/// </summary>
	private const float rotateFactorY      = 2.2f;
	public GameObject FishMainBody;
	private float sharkJump				   = 15000f;
	
	private bool clampFlag				   = false;
	
	/// <summary>
	/// Looked up by the JoyStick tag on the first joystick frame, then reused.
	/// </summary>
	private EasyMobileJoystick joyStick;
	
	/// <summary>
	/// Joystick steering, joystick pitch and forward movement all run only while this is 0.
	/// </summary>
	public int controlNum;
	
	GameObject woodenEffect;
	GameObject bloodCrush;
	/// <summary>
	/// fishBleeed picks index 0, 1 or 2 at random, so at least three entries are needed.
	/// </summary>
	public Transform[] bloodSplatPos;
	GameObject bloodSlats;
	GameObject followingCamera;
	
	private Animator shark_animator;
	
	Rigidbody otherBody;
	GameObject civilian;
	GameObject civilianRagdoll;
	Vector3 civilianJumpDirection;
	Animator ragdollManAnim;
	Transform temp_pos;
	float accCurrTransValue;
	float accTransValueY;
	/// <summary>
	/// Set by speedChange. It scales the sinking-boat push and the forward throw of the SinkBoat
	/// man.
	/// </summary>
	float sliderValue;
	
	void Start ()
	{
		// From level 2 on, the game state is switched to TUTORIAL at start.
		if(UserPrefs.currentLevel >= 2)
		{
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.NONE,GameManager.GameState.TUTORIAL);
		}
		
		showMessage = false;
		emptyBody = GameObject.Find("EmptyBody");
		rotationAngle = 40f;
		// A one-row table, read in OnCollisionEnter at [episode - 1, level - 1]. It is rebuilt on
		// every Start.
		Constants.totalFoodPerLevel = new int[,] {
			{1,2,2,3,4,1,51,51,6,1,51,51,
				7,2,51,51,11,5
			}
		};
		
		SingeltonBase<GAManager>.Instance.LogDesignEvent("LevelStart::Level"+UserPrefs.currentLevel);
		// The current tilt becomes the neutral pitch.
		calibrationFactorY = Input.acceleration.y;
		followingCamera = GameObject.Find("EmptyBody");
		translateFactorY = 0.25f;
		prePos = transform.position;
		
		// Effect prefabs are loaded once here and instanced on later collisions. If a resource is
		// missing, its field stays null.
		woodenEffect = (GameObject)Resources.Load("wood_animation_for_boat_");
		bloodCrush = (GameObject)Resources.Load("BloodCrush");
		bloodSlats = (GameObject)Resources.Load("BloodSplat");
		
		// Clamp into the play box. The same bounds are reused in FixedUpdate and accSharkJump, and
		// the y cap of 140.4 sits just above the 140.2 that isOnSurface tests.
		transform.position = new Vector3(Mathf.Clamp(transform.position.x,-131.5883f,455.8121f),Mathf.Clamp(transform.position.y,-0.2f,140.4f),Mathf.Clamp(transform.position.z,-1064.687f,759.6626f));
		shark_animator = GetComponent<Animator>();
		
		isWaterEffectEnabled = false;
	}
	
	/// <summary>
	/// On level 2 only, sets tutorial step 3 and starts the tutorial object found by tag.
	/// </summary>
	private void showTutorial()
	{
		if(UserPrefs.currentLevel == 2)
		{
			TutorialContoller.step = 3;
			GameObject.FindGameObjectWithTag("tutoriallevel").gameObject.SendMessage("startTutorial");
		}
	}
	
	/// <summary>
	/// Takes the present tilt as the new neutral and restarts the tutorial. An object tagged
	/// tutoriallevel must exist for the message to be sent.
	/// </summary>
	public void recalibrate()
	{
		calibrationFactorY = Input.acceleration.y;
		GameObject.FindGameObjectWithTag("tutoriallevel").gameObject.SendMessage("startTutorial");
	}
	
	/// <summary>
	/// Raises IsAttack for 0.1 seconds. The endAttack call run by Invoke lowers it again and sets
	/// IsIdle.
	/// </summary>
	public void Attack()
	{
		 GetComponent<Animator>().SetBool("IsAttack",true);
		 GetComponent<Animator>().SetBool("IsIdle",false);
		Invoke("endAttack",0.1f);
	}
	
	private void endAttack()
	{
		GetComponent<Animator>().SetBool("IsAttack",false);
		GetComponent<Animator>().SetBool("IsIdle",true);
	}
	
	void Update ()
	{
		
		// End of level. The shark idles while EmptyBody and the camera turn 40 degrees per second
		// around it. A tap, or a full 500 degrees (12.5 seconds), moves the state to CRASHED or
		// LEVELCOMPLETE.
		if(SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.CAMERAROTATION)
		{
			sharkIdleState();
			if(UserPrefs.currentLevel == 1)
			{
				SingeltonBase<GAManager>.Instance.LogDesignEvent("Tutorial::Lvl1::LvlEnd");
			}
			if(UserPrefs.currentLevel == 2)
			{
				SingeltonBase<GAManager>.Instance.LogDesignEvent("Tutorial::Lvl2::LvlEnd");
			}
			isforwardstatus = true;
			
			if(rotate < 500f)
			{
				rotate = rotate + rotationAngle*Time.deltaTime;
				emptyBody.transform.Rotate(Vector3.down*Time.deltaTime*rotationAngle);
				Camera.main.transform.RotateAround(emptyBody.transform.position,Vector3.up,rotationAngle*Time.deltaTime);
			}
			else
			{
				isCompleteRotation = true;
			}
			
			if(Input.GetMouseButtonDown(0) ||isCompleteRotation)
			{
				TutorialContoller.step = -5;
				// This flag is true only after LevelComplete; LevelFail clears it.
				if(!isLevelFailOrComplete)
				{
					SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.LEVELFAILSOUND, GameManager.GameState.CRASHED);
					SingeltonBase<GAManager>.Instance.LogDesignEvent("LevelFail::Level"+UserPrefs.currentLevel);
				}
				else
				{
					SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.LEVELSUCCESSSOUND, GameManager.GameState.LEVELCOMPLETE);
					SingeltonBase<GAManager>.Instance.LogDesignEvent("LevelSuccess::Level"+UserPrefs.currentLevel);
				}
				
			}
		}

		if(SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.GAMEPLAY)
		{
			// Above 2 units per second the animator runs at 1.5 unless IsSwim is set; below 2 it
			// drops to timeFactor 0.6. A speed of exactly 2 leaves it unchanged.
			if(this.rigidbody.velocity.magnitude > 2f && !GetComponent<Animator>().GetBool("IsSwim"))
			{
				GetComponent<Animator>().speed = 1.5f;
			}
			else if(this.rigidbody.velocity.magnitude < 2f)
			{
				GetComponent<Animator>().speed = timeFactor;
			}
		}
		
		
		
		// accelerometerFactor picks the input: 2 is the joystick and 1 is device tilt. Any other
		// value keeps the last readings.
		if(UserPrefs.accelerometerFactor == 2)
		{
			if(joyStick == null)
			{
				joyStick = GameObject.FindGameObjectWithTag("JoyStick").GetComponent<EasyMobileJoystick>();
			}
			accYRotation = joyStick.position.y;
			accXRotation = joyStick.position.x;
			if(joyStick.isJoyStickAlive)
			{
				// While the stick is held, forward motion gets a target of 2, which accMoveForward
				// caps at 0.8.
				accMoveForward(2.0f);
			}
		}
		else if(UserPrefs.accelerometerFactor == 1)
		{
			// Pitch uses tilt relative to the calibrated neutral; yaw uses the raw x tilt.
			accYRotation = Input.acceleration.y-calibrationFactorY;
			accXRotation = Input.acceleration.x;
		}
		accXAxisRotate(accXRotation);
		// Pitch control is off on level 1.
		if(UserPrefs.currentLevel > 1)
		{
			accYAxisRotate(accYRotation);
		}
		if(!isforwardstatus && UserPrefs.currentLevel != 1 && SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.GAMEPLAY)
		{
			transform.Translate(new Vector3(0,0,5.2f*Time.deltaTime));
		}
	}
	
	void FixedUpdate() 
	{
		// Distance moved since the last physics step.
		speed = (transform.position - prePos).magnitude;
		prePos = transform.position;
		// Roll is zeroed every step, so steering never banks the body.
		transform.localRotation = Quaternion.Euler(new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, 0));
		
		// With no pitch input, no jump and no attack, the pitch eases back to level. Mathf.Lerp
		// clamps its t, so once Time.time reaches 1 the pitch is set to 0 at once.
		if(accYRotation == 0 && isJump == false && attacking == false)
		{
			transform.localRotation = Quaternion.Euler(new Vector3(Mathf.Lerp(transform.eulerAngles.x,0,Time.time*1f), transform.eulerAngles.y, 0));
		}
		// The jump arc runs only above y 138. Before y 143 the nose tips one way; after halfJump
		// flips it tips the other way, and a single splash spawns at y 140 once the body falls
		// below 139.5.
		if(isJump)
		{
			if(transform.position.y > 138f)
			{
				if(halfJump == false)
				{
					// Euler x above 310 or below 15 is the window in which this turn continues.
					// Outside it, the turn stops.
					if(transform.eulerAngles.x >310 || transform.eulerAngles.x <15)
					{
						// With a 0.02 s step this is Lerp(0, -30, 0.08), which gives -2.4 degrees
						// per step.
						beforeJumpRotation = Mathf.Lerp(0, -30, Time.deltaTime*4);
						transform.Rotate(new Vector3(beforeJumpRotation,0,0));
					}
					if(transform.position.y > 143f)
					{
						halfJump = true;
						lastRotX = transform.eulerAngles.x;
					}
				}
				else if(halfJump == true)
				{
					// Euler x above 280 or below 30 is the window for the opposite turn of about
					// 30 × 1.5 × deltaTime degrees per step.
					if(transform.eulerAngles.x>280 || transform.eulerAngles.x <30)
					{
						afterJumpRotation = Mathf.Lerp(0, 30, Time.deltaTime*1.5f);
						transform.Rotate(new Vector3(afterJumpRotation,0,0));
					}
					afterJump = true;
					// isWaterEffectEnabled keeps the splash to one per jump until stopMoveSharkUp
					// clears it.
					if(transform.position.y < 139.5f && !isWaterEffectEnabled)
					{
						Vector3 pos = new Vector3(transform.position.x,140f,transform.position.z);
						Instantiate(Resources.Load("Jump Water"),pos,Quaternion.identity);
						SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.WATERSPLASHSOUND);
						isWaterEffectEnabled = true;
					}
				}
				// Carries the body forward along local z at 10 units per second while on the arc.
				transform.Translate(0,0,Time.deltaTime*10);
			}
			else
			{
				// Leaving the arc: snap back inside the play box and end the jump. While afterJump
				// holds, a nose that points down turns up, and stopMoveSharkUp is queued once.
				transform.position = new Vector3(Mathf.Clamp(transform.position.x,-131.5883f,455.8121f),Mathf.Clamp(transform.position.y,-0.2f,140.4f),Mathf.Clamp(transform.position.z,-1064.687f,759.6626f));
				halfJump = false;
				if(afterJump)
				{
					if(transform.eulerAngles.x > 0 && transform.eulerAngles.x < 180)
					{
						startRotation = Mathf.Lerp(0, -30, Time.deltaTime*2.5f);
						transform.Rotate(new Vector3(startRotation,0,0));
					}
				 	transform.Translate(new Vector3(0,Time.deltaTime*2.5f,0));
					if(UserPrefs.currentLevel == 1)
					{
						transform.localRotation = Quaternion.Euler(new Vector3(Mathf.Lerp(transform.eulerAngles.x,0,Time.time*1f), transform.eulerAngles.y, 0));
					}
					if(!IsInvoking("stopMoveSharkUp"))
					{
						Invoke("stopMoveSharkUp",2f);
					}
				}
				if(isJump)
				{
					rigidbody.useGravity = false;
					rigidbody.isKinematic = false;
				}
				isJump = false;
			}
		}
		else
		{
			// The same landing work as the jump exit, run every step while not jumping. The
			// play-box clamp and the post-jump climb therefore keep applying.
			transform.position = new Vector3(Mathf.Clamp(transform.position.x,-131.5883f,455.8121f),Mathf.Clamp(transform.position.y,-0.2f,140.4f),Mathf.Clamp(transform.position.z,-1064.687f,759.6626f));
			halfJump = false;
			if(afterJump)
			{
				if(transform.eulerAngles.x > 0 && transform.eulerAngles.x < 180)
				{
					startRotation = Mathf.Lerp(0, -30, Time.deltaTime*2.5f);
					transform.Rotate(new Vector3(startRotation,0,0));
				}
			 	// Rise 2.5 units per second until stopMoveSharkUp, queued 2 seconds out, clears
			 	// afterJump.
			 	transform.Translate(new Vector3(0,Time.deltaTime*2.5f,0));
				if(UserPrefs.currentLevel == 1)
				{
					transform.localRotation = Quaternion.Euler(new Vector3(Mathf.Lerp(transform.eulerAngles.x,0,Time.time*1f), transform.eulerAngles.y, 0));
				}
				if(!IsInvoking("stopMoveSharkUp"))
				{
					Invoke("stopMoveSharkUp",2f);
				}
			}
			if(isJump)
			{
				rigidbody.useGravity = false;
				rigidbody.isKinematic = false;
			}
			isJump = false;
		}
		// After a SinkBoat hit, each step moves z by translateFactorY × -0.995 × 0.2 ×
		// sliderValue. With both at 0.25 that is about -0.0124 units. For the first half second
		// the body also pitches 45 degrees per second.
		if(jerkSharkRight)
		{
			transValueY = translateFactorY* Mathf.Lerp(0,-sliderValue*0.2f, forwardAcceleration);
			transform.Translate(new Vector3(0,0,transValueY));	
			transform.rotation *= Quaternion.AngleAxis(45 * Time.deltaTime, Vector3.right);
		}
		if(jerkSharkLeft)
		{
			transValueY = translateFactorY* Mathf.Lerp(0,-sliderValue*0.2f, forwardAcceleration);
			transform.Translate(new Vector3(0,0,transValueY));
			if(!IsInvoking("stopSharkJerk"))
			{
				Invoke("stopSharkJerk",1f);
			}
		}
		
		// Unless an attack is playing, the run pose is reasserted every physics step.
		animationDecider();
	}
	
	private void animationDecider()
	{
		if(!attacking)
		{
			sharkRunState();
		}
	}
	
	/// <summary>
	/// Ends the post-jump climb and rearms the splash for the next jump.
	/// </summary>
	private void stopMoveSharkUp()
	{
		afterJump = false;
		isWaterEffectEnabled = false;
	}
	
	/// <summary>
	/// Run 0.5 seconds after a SinkBoat hit. It swaps to the push-only phase, which stopSharkJerk
	/// ends one second later.
	/// </summary>
	private void jerkSharkRightToLeft()
	{
		jerkSharkRight = false;
		jerkSharkLeft = true;
	}
	
	/// <summary>
	/// Clears both phases of the sinking-boat push.
	/// </summary>
	private void stopSharkJerk()
	{
		jerkSharkLeft = false;
		jerkSharkRight = false;
	}
	
	/// <summary>
	/// Any trigger whose name contains Fish is eaten and destroyed; an object named BoatCube is
	/// only destroyed.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.name.Contains("Fish"))
		{
			Attack();
			fishEatenCount++;
			Destroy(other.gameObject);
		}
		else if((other.gameObject.name == ("BoatCube")))
		{
			Destroy(other.gameObject);
		}
		
		
		// Bullet passes 0.1 and mine passes 0.2 to the HealthBar-tagged HealthManager. Both also
		// spawn a blood splat, and a mine plays the blast sound.
		if(other.gameObject.tag == "Bullet" || other.gameObject.tag == "mine")
		{
			fishBleeed();
			HealthManager healthManager = GameObject.FindGameObjectWithTag("HealthBar").GetComponent<HealthManager>();
			if(other.gameObject.tag == "Bullet")
			{
				healthManager.sethealth(0.1f);
			}
			if(other.gameObject.tag == "mine")
			{
				SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BLASTSOUND);
				healthManager.sethealth(0.2f);
			}
			
		}
	}
	/// <summary>
	/// Guards showDownPopUpTutorial so the move-down popup spawns only once. Start resets it.
	/// </summary>
	private bool showMessage = false;
	private void showDownPopUpTutorial()
	{
		if(!showMessage)
		{
			showMessage  = true;
			Instantiate(Resources.Load("SubMenus/TutorialMoveDown"));
		}
	}
	
	void OnCollisionEnter(Collision collisionInfo) 
	{
		
		// BoatGirl or BoatMan throws its Woman or Man child off the boat: the child is detached,
		// made dynamic and given 200 force upward and 200 along the shark's heading. With pitch
		// input above 0.2, a wood effect also spawns.
		if(collisionInfo.gameObject.name == "BoatGirl" || collisionInfo.gameObject.name == "BoatMan")
		{
			
			if(accYRotation > 0.2f)
			{
				Instantiate(woodenEffect,new Vector3(collisionInfo.gameObject.transform.position.x,140.05f,collisionInfo.gameObject.transform.position.z),Quaternion.identity);
			}
			civilian = null;
			
			if(collisionInfo.gameObject.name == "BoatMan")
			{
				civilian = findMan(collisionInfo.transform);
				
			}
			else if(collisionInfo.gameObject.name == "BoatGirl")
			{
				civilian = findWoman(collisionInfo.transform);
				
			}
			if(civilian != null)
			{
				
				Debug.LogError(civilian.name);
				civilian.transform.parent = null;
				civilian.rigidbody.isKinematic = false;
				civilian.rigidbody.AddForce(Vector3.up *manJump);
				civilian.rigidbody.AddForce(transform.forward * manJump);
				civilian.rigidbody.useGravity = true;
				civilian.transform.localRotation = Quaternion.Euler(new Vector3(50,transform.eulerAngles.y,civilian.transform.eulerAngles.z));
			}
			// The boat itself is destroyed only under the same 0.2 pitch condition, and never if
			// it is tagged Man or Woman.
			if(collisionInfo.gameObject.tag != "Man" && collisionInfo.gameObject.tag != "Woman")
			{
				if(accYRotation > 0.2f)
				{
					Destroy(collisionInfo.gameObject);
				}
			}
			
		}
		
		// A SimpleBoat plays a scream and sends manDie to its child named Man, which must exist.
		// The boat is then removed after 0.2 seconds.
		if(collisionInfo.gameObject.name == "SimpleBoat")
		{
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.SCREAMSOUND);
			// The table has one row, so currentEpisode must be 1 for this lookup at column 1.
			if(UserPrefs.currentLevel == 2 && Constants.totalFoodPerLevel[UserPrefs.currentEpisode-1,UserPrefs.currentLevel-1] == 2)
			{
				Invoke("showDownPopUpTutorial",2f);
			}
			Instantiate(woodenEffect,new Vector3(collisionInfo.gameObject.transform.position.x,140.05f,collisionInfo.gameObject.transform.position.z),Quaternion.identity);
			
			collisionInfo.gameObject.transform.FindChild("Man").SendMessage("manDie");
			Destroy(collisionInfo.gameObject,0.2f);
		}
		else if(collisionInfo.gameObject.tag == "eat")
		{
			// Objects tagged eat are destroyed unless their name is one of these pickups, people
			// or vessels.
			if(collisionInfo.gameObject.name != "MedicalKitBox" && collisionInfo.gameObject.name != "TreasureBox" && 
				collisionInfo.gameObject.name != "BoxTreasure2" && collisionInfo.gameObject.name != "BoxTreasure3" && collisionInfo.gameObject.name != "Man" && 
					collisionInfo.gameObject.name != "Woman" && collisionInfo.gameObject.name != "OldTug" && collisionInfo.gameObject.name != "Swimmer")
			{
				Destroy(collisionInfo.gameObject);
			}
		}
		else if(collisionInfo.gameObject.name == "SinkBoat")
		{
			// Starts the push sequence and throws the Man child, with forward force scaled by
			// sliderValue. The swap to the second push phase comes 0.5 seconds later.
			jerkSharkRight = true;
			civilian = null;
			civilian = findMan(collisionInfo.transform);
			
			if(civilian != null)
			{
				civilian.transform.parent = null;
				civilian.rigidbody.isKinematic = false;
				civilian.rigidbody.AddForce(Vector3.up *manJump);
				civilian.rigidbody.AddForce(transform.forward * manJump * sliderValue);
				civilian.rigidbody.useGravity = true;
				civilian.transform.localRotation = Quaternion.Euler(new Vector3(50,transform.eulerAngles.y,civilian.transform.eulerAngles.z));
			}
			Invoke("jerkSharkRightToLeft",0.5f);
		}
		else if(collisionInfo.gameObject.name == "RagdollBoatMan")
		{
			// Disabling the ragdoll's Animator hands its pose to physics. The pushes go to the
			// object named Bip_man5, found by name across the scene, with forces of 6000 relative
			// forward and 10000 along the shark's heading.
			civilian = null;
			civilian = findRagdollMan(collisionInfo.transform);
			
			if(civilian != null)
			{
				civilian.transform.parent = null;
				GameObject.Find("Bip_man5").transform.rigidbody.AddRelativeForce(Vector3.forward * manJump*30);
				GameObject.Find("Bip_man5").transform.rigidbody.AddForce(transform.forward * manJump*50);
				ragdollManAnim = civilian.gameObject.GetComponent<Animator>();
				ragdollManAnim.enabled = false;
				Destroy(civilian.gameObject,2.5f);
				Instantiate(woodenEffect,new Vector3(collisionInfo.gameObject.transform.position.x,140.05f,collisionInfo.gameObject.transform.position.z),Quaternion.identity);
				Instantiate(bloodCrush,collisionInfo.gameObject.transform.position,Quaternion.identity);
				Destroy(collisionInfo.gameObject);
			}
		}
		
		// Collisions differ from triggers here: a mine plays the blast and passes 0.2, but only a
		// Bullet spawns blood.
		if(collisionInfo.gameObject.tag == "Bullet" || collisionInfo.gameObject.tag == "mine")
		{
			HealthManager healthManager = GameObject.FindGameObjectWithTag("HealthBar").GetComponent<HealthManager>();
			if(collisionInfo.gameObject.tag == "Bullet")
			{
				healthManager.sethealth(0.1f);
			}
			
			if(collisionInfo.gameObject.tag == "mine")
			{
				SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BLASTSOUND);
				healthManager.sethealth(0.2f);
			}
			else
			{
				fishBleeed();
			}
		}
		
		// Any of these boat parts plays the boat-hit sound, on top of the handling above.
		if(collisionInfo.gameObject.name == "BoatGirl" || collisionInfo.gameObject.name == "BoatMan" ||
			collisionInfo.gameObject.name == "BlastBoatTexture" || collisionInfo.gameObject.name == "FishingBoat" || 
				 collisionInfo.gameObject.name == "SinkBoatTexture" || 
					 collisionInfo.gameObject.name == "BlastBoatShoutingMan")
		{
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BOATHITSOUND);
		}
		
		// Direct contact with a person spawns blood and plays a scream.
		if(collisionInfo.gameObject.name == "Man" || collisionInfo.gameObject.name == "Woman")
		{
			Instantiate(bloodCrush,collisionInfo.gameObject.transform.position,Quaternion.identity);
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.SCREAMSOUND);
		}
	}
				
	/// <summary>
	/// Scans direct children only. With several matches the last one wins, and null means there is
	/// no match.
	/// </summary>
	GameObject findWoman(Transform boatGirl)
	{
		GameObject woman = null;
		foreach(Transform child in boatGirl)
		{
			if(child.name == "Woman")
			{
				woman = child.transform.gameObject;
			}
		}
		return woman;
	}

	/// <summary>
	/// Same scan for a direct child named Man.
	/// </summary>
	GameObject findMan(Transform boatMan)
	{
		GameObject man = null;
		foreach(Transform child in boatMan)
		{
			if(child.name == "Man")
			{
				man = child.transform.gameObject;
			}
		}
		return man;
	}
	
	/// <summary>
	/// Same scan for a direct child named ManRagdoll.
	/// </summary>
	GameObject findRagdollMan(Transform boatRagdollMan)
	{
		GameObject man = null;
		foreach(Transform child in boatRagdollMan)
		{
			if(child.name == "ManRagdoll")
			{
				man = child.transform.gameObject;
			}
		}
		return man;
	}
	
	/// <summary>
	/// Spawns a BloodSplat at one of the first three bloodSplatPos points.
	/// </summary>
	public void fishBleeed()
	{
		Instantiate(bloodSlats,bloodSplatPos[Random.Range(0,3)].position,Quaternion.identity);
	}
	
	/// <summary>
	/// Fires the one-shot move tutorial, then routes pitch to the joystick handler (2) or the tilt
	/// handler (1).
	/// </summary>
	public void accYAxisRotate(float accAxisY)
	{
		if(tutorialmovestate)
		{
			GameObject.FindGameObjectWithTag("tutoriallevel").gameObject.SendMessage("startTutorial");
			tutorialmovestate = false;
		}
		if(UserPrefs.accelerometerFactor == 2)
		{
			rotationYAxisTypeA(accAxisY);
		}
		else if(UserPrefs.accelerometerFactor == 1)
		{
			rotationYAxisTypeB(accAxisY);
		}
	}
	
	float curRotationY;
	float curRotationX;
	/// <summary>
	/// Skipped while jumping or for |y| ≤ 0.05. For example, y = 0.5 with dt = 0.02 turns Lerp(0,
	/// 14, 0.08) = 1.12 degrees. Negative y adds a -0.15 bias before scaling.
	/// </summary>
	public void rotationYAxisTypeA(float accAxisY)
	{
		if(controlNum == 0 && Mathf.Abs(accAxisY) > 0.05f && !isJump)
		{
			if(transform.eulerAngles.x < 25 || transform.eulerAngles.x >316 )			//up
			{
				if(accAxisY >= 0)
				{
					curRotationY = Mathf.Lerp(0, 35 * (accAxisY *0.8f), Time.deltaTime*4); 
					transform.Rotate(new Vector3(curRotationY,0,0)); 
				}
			}
			if(transform.eulerAngles.x <44 || transform.eulerAngles.x > 335)	//down
			{
				if(accAxisY < 0)							
				{
				 	curRotationY = Mathf.Lerp(0, 35 *(accAxisY*0.8f-0.15f), Time.deltaTime*4);
					transform.Rotate(new Vector3(curRotationY,0,0));
				}
			}
		}
	}
	
	/// <summary>
	/// Each frame the smoothing keeps 60% of the old value and takes 40% of the new reading. The
	/// pitch is then set absolutely, keeping yaw and zeroing roll. A steady 0.5 from rest gives
	/// 0.2, then 0.32, so the pitch is 22 and then 35.2 degrees.
	/// </summary>
	public void rotationYAxisTypeB(float accAxisY)
	{
		if(!isJump)
		{
			currentPitchValue = Mathf.Lerp(accAxisY, currentPitchValue, timeFactor);
			if(Mathf.Abs(currentPitchValue) > maxPitch)
			{
				currentPitchValue = maxPitch * currentPitchValue/Mathf.Abs(currentPitchValue);
			}
			
			pitchValY = pitchTiltFactor * currentPitchValue;
			transform.localRotation = Quaternion.Euler(new Vector3(pitchValY, transform.localRotation.eulerAngles.y, 0));
		}
		
	}
	
	/// <summary>
	/// Routes yaw to the joystick handler (2) or the tilt handler (1). Other values do nothing.
	/// </summary>
	public void accXAxisRotate(float accAxisX)
	{
		if(UserPrefs.accelerometerFactor == 2)
		{
			rotationXAxisTypeA(accAxisX);
		}
		else if(UserPrefs.accelerometerFactor == 1)
		{
			rotationXAxisTypeB(accAxisX);
		}
	}
	
	
	/// <summary>
	/// Skipped for |x| ≤ 0.05 or when controlNum is not 0. The turn is about world up, scaled by
	/// deltaTime.
	/// </summary>
	public void rotationXAxisTypeA(float accAxisX)
	{
		if(controlNum == 0 && Mathf.Abs(accAxisX) > 0.05f)
		{
			transform.Rotate(0,accAxisX*Time.deltaTime*tiltFactorZ,0f, Space.World);	
		}
	}
	
	/// <summary>
	/// Uses the same 60/40 smoothing, capped at ±1, and turns in local space. A steady 1 from rest
	/// gives 0.4, then 0.64, so the turn is 0.88 and then 1.408 degrees.
	/// </summary>
	public void rotationXAxisTypeB(float accAxisX)
	{
		currentRotationValue = Mathf.Lerp(accAxisX, currentRotationValue, timeFactor);
		if(Mathf.Abs(currentRotationValue) > maxRotation)
		{
			currentRotationValue = maxRotation * currentRotationValue/Mathf.Abs(currentRotationValue);
		}
		float rotateValueY = rotateFactorY * currentRotationValue;
		transform.Rotate(new Vector3(0,rotateValueY,0));
	}
	
	/// <summary>
	/// isLevelFinished makes LevelComplete and LevelFail one-shot. It also stops sharkRunState from
	/// overriding the end pose.
	/// </summary>
	bool isLevelFailOrComplete;
	bool isLevelFinished;
	
	/// <summary>
	/// Acts only from GAMEPLAY and only once. It starts the camera orbit with the success flag set
	/// and adds 30 coins.
	/// </summary>
	public void LevelComplete()
	{
		if(SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.GAMEPLAY && !isLevelFinished)
		{
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.NONE, GameManager.GameState.CAMERAROTATION);
			isLevelFailOrComplete = true;
			isLevelFinished = true;
			SingeltonBase<GameManager>.Instance.AddCoins(30);
		}
	}
	
	/// <summary>
	/// Sets the death pose, spawns a blood splash 0.7 above the body, then starts the orbit with
	/// the flag cleared, so Update ends the level in CRASHED.
	/// </summary>
	public void LevelFail()
	{
		if(SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.GAMEPLAY && !isLevelFinished)
		{
			isLevelFailOrComplete = false;
			isLevelFinished = true;
			Debug.LogError("death called ");
			gameObject.GetComponent<Animator>().SetBool("IsRun", false);
		gameObject.GetComponent<Animator>().SetBool("IsIdle", false);
		gameObject.GetComponent<Animator>().SetBool("IsUp", false);
		gameObject.GetComponent<Animator>().SetBool("IsDown", false);
		gameObject.GetComponent<Animator>().SetBool("IsAttack", false);
		gameObject.GetComponent<Animator>().SetBool("IsDeath", true);
		 gameObject.GetComponent<Animator>().SetBool("IsIdle",false);
			Instantiate(Resources.Load("Blood Splash"),new Vector3(gameObject.transform.position.x,transform.position.y+0.7f,transform.position.z),Quaternion.identity);
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.NONE, GameManager.GameState.CAMERAROTATION);
		}
	}
	
	/// <summary>
	/// Same death pose as sharkDeathState.
	/// </summary>
	void setDeath()
	{
		gameObject.GetComponent<Animator>().SetBool("IsRun", false);
		gameObject.GetComponent<Animator>().SetBool("IsIdle", false);
		gameObject.GetComponent<Animator>().SetBool("IsUp", false);
		gameObject.GetComponent<Animator>().SetBool("IsDown", false);
		gameObject.GetComponent<Animator>().SetBool("IsAttack", false);
		gameObject.GetComponent<Animator>().SetBool("IsDeath", true);
	}
	
	float currentTransValue = 0f;
	float transValueY = 0f;
	
	/// <summary>
	/// Each call keeps 99.5% of the last value and adds 0.5% of val. The value is capped at ±0.8
	/// and the body moves along local z by translateFactorY times that. For example, val 2 from
	/// rest gives 0.01, then 0.01995. The forward tutorial fires only when val is exactly 1.
	/// </summary>
	public void accMoveForward(float val)
	{
		if(controlNum == 0 && !isJump)
		{
			if(tutorialforwardstate && val == 1.0f)
			{
				GameObject.FindGameObjectWithTag("tutoriallevel").gameObject.SendMessage("startTutorial");
				tutorialforwardstate = false;
			}

			currentTransValue = Mathf.Lerp(val, currentTransValue, forwardAcceleration);
			if(Mathf.Abs(currentTransValue) > maxTranslation)
			{
				currentTransValue = maxTranslation * currentTransValue/Mathf.Abs(currentTransValue);
			}
			transValueY = translateFactorY* currentTransValue;
			transform.Translate(new Vector3(0,0,transValueY));	
		}
	}
	
	bool isWaterEffectEnabled;
	
	/// <summary>
	/// Ignored while jumping or at the floor of -0.2. Below the surface it marks attacking and
	/// plays the attack. Gravity is enabled only above 140.2, and isJump hands the arc to
	/// FixedUpdate.
	/// </summary>
	public void accSharkJump()
	{
		if(transform.position.y > -0.2f && !isJump)
		{
			if(tutorialattackstate)
			{
				GameObject.FindGameObjectWithTag("tutoriallevel").gameObject.GetComponent<TutorialContoller>().HideAttackPanel();
				tutorialattackstate = false;
			}
			transform.position = new Vector3(Mathf.Clamp(transform.position.x,-131.5883f,455.8121f),Mathf.Clamp(transform.position.y,-0.2f,140.4f),Mathf.Clamp(transform.position.z,-1064.687f,759.6626f));
			if(!isOnSurface()){
				attacking = true;
				sharkAttackState();
				}
			rigidbody.isKinematic = false;
			if(isOnSurface())
			{
				rigidbody.useGravity = true;
			}
			isJump = true;
		}
	}
	
	/// <summary>
	/// Sets translateFactorY to 0.25 × sharkSpeed and mirrors it in sliderValue; for example, 2
	/// gives 0.5.
	/// </summary>
	public void speedChange(float sharkSpeed)
	{
		translateFactorY = 0.25f;
		translateFactorY *=sharkSpeed;
		sliderValue = translateFactorY;
	}
	
	private void shakeScreen()
	{
		shake = 4f;
	}
	
	private float currentPitchValue = 0f;
	float pitchValY = 0f;
	float accYRotation;
	float accXRotation;
	bool isJump;
	bool halfJump;
	bool afterJump;
	bool jerkSharkRight;
	bool jerkSharkLeft;
	float beforeJumpRotation;
	float afterJumpRotation;
	float startRotation;
	float lastRotX;
	
	private float currentRotationValue = 0f;
	private float shake = 0;
	
	void OnGUI()
	{
	}
	
	/// <summary>
	/// Does nothing once the level is finished, so the death or idle pose stays.
	/// </summary>
	public void sharkRunState()
	{
		if(!isLevelFinished)
		{
			shark_animator.SetBool("IsRun", true);
			shark_animator.SetBool("IsIdle", false);
			shark_animator.SetBool("IsDeath", false);
			shark_animator.SetBool("IsUp", false);
			shark_animator.SetBool("IsDown", false);
			shark_animator.SetBool("IsAttack", false);
		}
	}
	/// <summary>
	/// Also clears attacking, which lets animationDecider resume the run pose.
	/// </summary>
	public void sharkIdleState()
	{
		shark_animator.SetBool("IsRun", false);
		shark_animator.SetBool("IsIdle", true);
		shark_animator.SetBool("IsDeath", false);
		shark_animator.SetBool("IsUp", false);
		shark_animator.SetBool("IsDown", false);
		shark_animator.SetBool("IsAttack", false);
		attacking = false;
	}
	public void sharkDeathState()
	{	
		shark_animator.SetBool("IsRun", false);
		shark_animator.SetBool("IsIdle", false);
		shark_animator.SetBool("IsDeath", true);
		shark_animator.SetBool("IsUp", false);
		shark_animator.SetBool("IsDown", false);
		shark_animator.SetBool("IsAttack", false);
	}
	public void sharkUpState()
	{
		shark_animator.SetBool("IsRun", false);
		shark_animator.SetBool("IsIdle", false);
		shark_animator.SetBool("IsDeath", false);
		shark_animator.SetBool("IsUp", true);
		shark_animator.SetBool("IsDown", false);
		shark_animator.SetBool("IsAttack", false);
	}
	public void sharkDownState()
	{
		shark_animator.SetBool("IsRun", false);
		shark_animator.SetBool("IsIdle", false);
		shark_animator.SetBool("IsDeath", false);
		shark_animator.SetBool("IsUp", false);
		shark_animator.SetBool("IsDown", true);
		shark_animator.SetBool("IsAttack", false);
	}
	
	private bool attacking = false;
	
	/// <summary>
	/// AttackDecider is 1 at the surface and 0 below it. sharkRunState follows after 0.8 or 0.76
	/// seconds to match.
	/// </summary>
	public void sharkAttackState()
	{
		if(isOnSurface())
		{
			shark_animator.SetFloat("AttackDecider" , 1f);
		}
		else
		{
			shark_animator.SetFloat("AttackDecider" , 0f);
		}
		shark_animator.SetBool("IsRun", false);
		shark_animator.SetBool("IsIdle", false);
		shark_animator.SetBool("IsDeath", false);
		shark_animator.SetBool("IsUp", false);
		shark_animator.SetBool("IsDown", false);
		shark_animator.SetBool("IsAttack", true);
		if(shark_animator.GetFloat("AttackDecider") == 0)
		{
			Invoke("sharkRunState",0.76f);
		}
		else
		{
			Invoke("sharkRunState",0.8f);
		}
	}
	
	
	/// <summary>
	/// True above 140.2. Outside a jump the clamp caps y at 140.4, so only a 0.2-unit band counts
	/// as the surface.
	/// </summary>
	public bool isOnSurface()
	{
		if(transform.position.y >140.2)
		{
			return true;
		}
		return false;
	}
	
	void Jump()
	{
		
	}
}
