/*
 * Drives the player body with forces and reacts to what it touches, moving the game between its
 * states. Start loads effect prefabs, resets the per-level food counts and sets the top force from
 * the chosen vehicle; FixedUpdate then pushes and turns the body while the state is GAMEPLAY.
 * Eating tagged objects lowers the level's food count, and reaching zero calls LevelComplete,
 * while touching most other objects runs gameEnd, which calls GameOver three seconds later. Both
 * switch to CAMERAROTATION and record success or failure in isLevelFailOrComplete, which a later
 * click in Update reads to pick the next state.
 */
using UnityEngine;

public class Wheels4Control : MonoBehaviour
{

    private int motor;
    private int brake;
    private float speed;
    private bool isLevelFinished;

    private float steer_max = 20.0f;
    private int STEER_Constant = 30;
    private int motor_max = 20;
    private int brake_max = 80;

    private bool isJump;
    private EasyMobileJoystick joyStick;
    private GameObject emptyBody;
    private bool isLevelFailOrComplete;

    public Transform[] bloodSplatPos;

    public GameObject jumpWaterSplash;
    private GameObject bloodSlats;
    private GameObject bloodCrush;
    private GameObject woodenEffect;

    private GameObject WaterEffect;

    // Use this for initialization
    void Start()
    {
        motor = 0;
        brake = 0;

		// Puts the center of mass three units below the body's origin, which makes the body harder
		// to roll over.
		rigidbody.centerOfMass = new Vector3(0, -3, 0);

        isLevelFinished = false;

        bloodSlats = (GameObject)Resources.Load("BloodSplat");
        bloodCrush = (GameObject)Resources.Load("BloodCrush");
        woodenEffect = (GameObject)Resources.Load("wood_animation_for_boat_");
        emptyBody = GameObject.Find("EmptyBody");
        WaterEffect = transform.FindChild("WaterEffect").gameObject;
        // The table is rebuilt on every Start, so food eaten in an earlier attempt is counted
        // again; its single row is episode 1, with one count for each level from 1 to 18.
        Constants.totalFoodPerLevel = new int[,] 
        {
            {1, 2, 1, 1, 3, 7, 7, 11, 5, 1, 1, 2, 1, 6, 7, 7, 11 ,6},
        };
        SharkSpeed();
    }
    void Update()
    {
        if (SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.CAMERAROTATION)
        {
            // While the camera state lasts, emptyBody spins at 50 degrees per second, and a click
            // leaves the state: a failure goes to CRASHED, a success to LEVELCOMPLETE.
            emptyBody.transform.Rotate(Vector3.down * Time.deltaTime * 50);
            if (Input.GetMouseButtonDown(0))
            {
                if (!isLevelFailOrComplete)
                {
                    SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.LEVELFAILSOUND, GameManager.GameState.CRASHED);
                }
                else
                {
                    SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.LEVELSUCCESSSOUND, GameManager.GameState.LEVELCOMPLETE);
                }
            }

        }
        if (SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.GAMEPLAY)
        {
            // Above a speed of 2 the animation plays faster and the wake shows unless mid-jump;
            // below 2 it slows and the wake hides; at exactly 2 neither branch runs and the last
            // settings stay.
            if (rigidbody.velocity.magnitude > 2.0f && !GetComponent<Animator>().GetBool("IsSwim"))
            {
                GetComponent<Animator>().speed = 1.5f;
                if (!isJump)
                {
                    WaterEffect.SetActive(true);

                }
                else
                {
                    WaterEffect.SetActive(false);
                }
            }
            else if (rigidbody.velocity.magnitude < 2.0f)
            {
                GetComponent<Animator>().speed = 0.6f;
                WaterEffect.SetActive(false);
            }
        }
    }
    void FixedUpdate()
    {
        if (SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.GAMEPLAY)
        {
            if (rigidbody.isKinematic)
            {
            }


            ApplyMotorTorque();
        }
        else
        {
            UserPrefs.isGameInPlayMode = false;

            if (!rigidbody.isKinematic)
            {
            }
        }
    }
    void OnTriggerEnter(Collider collisionInfo)
    {
        if (SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.GAMEPLAY)
        {
            if (collisionInfo.gameObject.tag == "eat")
            {
                EatingHuman(collisionInfo.gameObject);
            }
            else if (collisionInfo.gameObject.name == "BoatCube")
            {
                // A boat part counts only when hit faster than 10 units per second; the splinter
                // effect is placed under the cube at a fixed height of -2.3, and the cube's parent
                // boat is then eaten as food.
                if (rigidbody.velocity.magnitude > 10.0f)
                {

                    Instantiate(woodenEffect, new Vector3(collisionInfo.gameObject.transform.position.x, -2.3f, collisionInfo.gameObject.transform.position.z), Quaternion.identity);
                    EatingHuman(collisionInfo.gameObject.transform.parent.gameObject);
                }
            }
        }
    }
    void OnTriggerStay(Collider collisionInfo)
    {

    }
    void OnTriggerExit(Collider collisionInfo)
    {

    }
    void OnCollisionEnter(Collision collisionInfo)
    {
        if (SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.GAMEPLAY && !isLevelFinished)
        {
            // Any tag other than these four ends the game, so the branches below are reached only
            // for objects carrying one of them; the water therefore splashes and clears isJump
            // only if it has one of these tags.
            if ((collisionInfo.gameObject.tag != "MainBase") && (collisionInfo.gameObject.tag != "eat") && collisionInfo.gameObject.tag != "mine" 
                && collisionInfo.gameObject.tag != "Bullet")
            {
                gameEnd();
            }
            else if (collisionInfo.gameObject.name == "Daylight Water")
            {
                JumpWaterSplashBleeed();
                isJump = false;
            }
            else if (collisionInfo.gameObject.tag == "mine")
            {
                SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BLASTSOUND);

            }
            else if (collisionInfo.gameObject.tag == "Bullet")
            {
                SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.FIRESOUND);
                fishBleeed();
            }
            else if (collisionInfo.gameObject.name == "Boat")
            {
                 

            }
        }

    }
    void gameEnd()
    {
        GetComponent<Animator>().SetBool("IsDead", true);
        rigidbody.useGravity = false;
        GetComponent<BoxCollider>().enabled = false;
        GetComponent<Animator>().applyRootMotion = true;
        GetComponent<Animator>().animatePhysics = true;
        // Gravity, collider and constant force are switched off and root motion takes over, so the
        // death animation moves the body instead of physics.
        constantForce.enabled = false;
        // Set now, so a completion in the 3 seconds before GameOver pays nothing.
        isLevelFinished = true;
        Instantiate(Resources.Load("Blood Splash"), new Vector3(transform.position.x, 0.16f, transform.position.z), Quaternion.identity);
        Invoke("GameOver", 3);
    }
    void GameOver()
    {
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.VEHICLECRASHSOUND,GameManager.GameState.CAMERAROTATION);
        // False marks this ending as a failure for the click handled in Update.
        isLevelFailOrComplete = false;
    }
    public void LevelComplete()
    {
        if (SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.GAMEPLAY)
        {
            if (!isLevelFinished)
            {
                SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.APPLAUSESOUND, GameManager.GameState.CAMERAROTATION);
                isLevelFailOrComplete = true;
                isLevelFinished = true;
                SingeltonBase<GameManager>.Instance.AddCoins(30);
            }

        }
    }
    void RemovePhysics()
    {
        rigidbody.isKinematic = true;
    }
    void AddPhysics()
    {
        rigidbody.isKinematic = false;

    }
    void SharkSpeed()
    {
        switch (UserPrefs.currentVehicle)
        {
            // Only vehicles 1 to 3 change the top force; any other value keeps the default of 20.
            case 1: motor_max = 18;
                break;
            case 2: motor_max = 22;
                break;
            case 3: motor_max = 25;
                break;

        }
    }
    public void ApplyMotorTorque()
    {
        Vector3 newForce;

        if ((Application.platform == RuntimePlatform.Android) || (Application.platform == RuntimePlatform.IPhonePlayer))
        {
            if (joyStick == null)
            {
                joyStick = GameObject.FindGameObjectWithTag("JoyStick").GetComponent<EasyMobileJoystick>();
            }
            // The forward direction is flattened to the ground plane, so pitch does not push up or
            // down: with motor_max 20 and the stick fully forward (1) the force is 40, and after
            // the deltaTime scale at a 0.02 second step the speed gains 0.8 per step.
            newForce = new Vector3(transform.forward.x, 0 , transform.forward.z) * motor_max * joyStick.position.y * 2;
            // Turning applies the stick's x as a yaw velocity change scaled by the step time.
            rigidbody.AddTorque(0, joyStick.position.x * 1.0f * Time.deltaTime, 0, ForceMode.VelocityChange);
        }
        else
        {       
            newForce = new Vector3(transform.forward.x, 0, transform.forward.z) * motor_max *Input.GetAxis("Vertical") * 2;
            rigidbody.AddTorque(0, Input.GetAxis("Horizontal") * 1.0f * Time.deltaTime, 0, ForceMode.VelocityChange);
        }
        
        rigidbody.AddForce(newForce * Time.deltaTime, ForceMode.VelocityChange);

    }
    void Jump()
    {
        // Only one jump is allowed until isJump is cleared, which happens in the water branch of
        // OnCollisionEnter.
        if (!isJump)
        {
            rigidbody.AddForce(Vector3.up * 5555, ForceMode.Impulse);

            isJump = true;
        }
    }
    void StopEating()
    {
        GetComponent<Animator>().SetBool("IsEat", false);
        GetComponent<Animator>().SetBool("IsIdle", true);
    }
    void EatingHuman(GameObject collisionInfo)
    {
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.SCREAMSOUND);
        GetComponent<Animator>().SetBool("IsEat", true);
        Instantiate(bloodCrush, collisionInfo.transform.position, Quaternion.identity);
        // StopEating runs one second later to return the animator to idle.
        Invoke("StopEating", 1);
        Destroy(collisionInfo.gameObject);
        Debug.LogError("food count" + Constants.totalFoodPerLevel[UserPrefs.currentEpisode-1,UserPrefs.currentLevel-1] +"aaaaa"+(UserPrefs.currentEpisode-1) +"bbb"+ (UserPrefs.currentLevel-1));
        // Counts are indexed [episode - 1, level - 1], so this requires episode 1 and a level from
        // 1 to 18; at level 5 the count starts at 3, and the third eat brings it to 0 and
        // completes the level.
        Constants.totalFoodPerLevel[UserPrefs.currentEpisode-1,UserPrefs.currentLevel-1]--;
        if (Constants.totalFoodPerLevel[UserPrefs.currentEpisode-1, UserPrefs.currentLevel-1] <= 0)
        {
            LevelComplete();
        }
        

    }
    void SetIdle()
    {
    }

    void fishBleeed()
    {
        // Random.Range with integers excludes the upper bound, giving 0, 1 or 2, so bloodSplatPos
        // needs at least three entries.
        Instantiate(bloodSlats, bloodSplatPos[Random.Range(0, 3)].position, Quaternion.identity);
    }
    void JumpWaterSplashBleeed()
    {
        Instantiate(jumpWaterSplash, transform.FindChild("WaterSplashPosition").position, Quaternion.Euler(transform.FindChild("WaterSplashPosition").eulerAngles));
    }
}
