/*
 * Drives a man in the water who, once below a height of 140.7, swims forward along his own facing
 * at a fixed height while the Player-tagged object is within 50 units, and otherwise idles in
 * place. While he is swimming, a repeating TakeTurn rotates him 45 degrees every five seconds.
 * Contact with the Player or an object named Attach fixes him to the shark's jaw bone, the same
 * way FisherManController does, plays a scream, and calls manDie four seconds later. manDie spawns
 * blood and decrements the level's food total only if IsDeath is not already set, then checks for
 * level completion and destroys him.
 */
using UnityEngine;

public class ManController : MonoBehaviour {

    Animator manAnim;
    bool civilianDeath;
    bool checkTurn;
    GameObject sharkjaw;
    bool isattached;
	// Use this for initialization
	void Start () 
    {
        checkTurn = false;
        isattached = false;
        manAnim = GetComponent<Animator>();
        manAnim.SetBool("IsIdle", true);
	
	}
	
	// Update is called once per frame
	void Update () 
    {
        // Above this height the man is left entirely to physics and his animator.
        if (transform.position.y < 140.7f)
        {
            if (calculateDistance() < 50f)
            {
                if (manAnim.GetBool("IsSwimming") == false)
                {
                    manAnim.SetBool("IsSwimming", true);
                }
                manAnim.SetBool("IsIdle", false);
                manAnim.SetBool("SwimIdle", false);
                // Moves 0.04 units along local forward each frame, so the speed depends on the
                // frame rate.
                transform.Translate(0, 0, 0.04f);
                transform.localRotation = Quaternion.Euler(new Vector3(0, transform.eulerAngles.y, 0));
                transform.position = new Vector3(transform.position.x, 140.4f, transform.position.z);

                // checkTurn lets one repeating TakeTurn start per approach. It is reset, and the
                // repeating TakeTurn cancelled, once the player moves away.
                if (checkTurn == false)
                {
                    InvokeRepeating("TakeTurn", 5f, 5f);
                    checkTurn = true;
                }
            }
            else
            {
                CancelInvoke("TakeTurn");
                checkTurn = false;
                manAnim.SetBool("IsIdle", false);
                manAnim.SetBool("IsSwimming", false);
                if (!manAnim.GetBool("SwimIdle"))
                {
                    manAnim.SetBool("SwimIdle", true);
                }
            }


            // Every frame below the threshold re-applies kinematic mode and queues another
            // turnOffKinametic call, and each of those calls clears kinematic mode 0.5 s after it
            // was queued.
            rigidbody.isKinematic = true;
            transform.position = new Vector3(transform.position.x, 140.4878f, transform.position.z);
            transform.localRotation = Quaternion.Euler(new Vector3(0, transform.eulerAngles.y, 0));
            Invoke("turnOffKinametic", 0.5f);
        }
	}
    void FixedUpdate()
    {

        // The jaw only takes the body while it has fewer than two children, and this body counts
        // as one of them once parented.
        if (isattached && sharkjaw.transform.childCount < 2)
        {

            gameObject.rigidbody.isKinematic = true;
            gameObject.collider.enabled = false;
            gameObject.transform.parent = sharkjaw.transform;
            gameObject.transform.localPosition = Vector3.zero;
            gameObject.transform.localRotation = Quaternion.identity;
        }
        
    }

    void TakeTurn()
    {
        // Turns only while swimming, for example a yaw of 90 becomes 135.
        if (manAnim.GetBool("IsSwimming") == true)
        {
            gameObject.transform.localRotation = Quaternion.Euler(new Vector3(0, transform.eulerAngles.y + 45f, 0));
        }
    }

    void OnCollisionEnter(Collision collisionInfo)
    {
        if (collisionInfo.gameObject.name == "Attach" || collisionInfo.gameObject.tag == "Player")
        {
            // On level 1 the first kill is reported as a tutorial design event.
            if (UserPrefs.currentLevel == 1)
                SingeltonBase<GAManager>.Instance.LogDesignEvent("Tutorial::Lvl1::Kill1Fisherman");

            GameObject player = GameObject.FindGameObjectWithTag("Player");
            sharkjaw = player.transform.FindChild("CATRigRib_cage/CATRigjaw_upper1/CATRigjaw_upper2/CATRigHead_/CATRigJaw_").gameObject;
            isattached = true;

            Invoke("manDie", 4);
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.SCREAMSOUND);
        }
    }

    void turnOffKinametic()
    {
        rigidbody.isKinematic = false;
    }

    public void manDie()
    {
        
        // If FishEat has already set IsDeath, the blood effect and the decrement are skipped so
        // the man is not counted twice.
        if (!manAnim.GetBool("IsDeath"))
        {

            GameObject bloodCrush = (GameObject)Resources.Load("BloodCrush");
            Instantiate(bloodCrush, transform.position, Quaternion.identity);
            manAnim.SetBool("IsDeath", true);
            Constants.totalFoodPerLevel[UserPrefs.currentEpisode - 1, UserPrefs.currentLevel - 1] --;
        }
        
        manAnim.SetBool("IsSwimming", false);
        manAnim.SetBool("IsIdle", true);
        // The completion check still runs when the decrement was skipped, so a total already at
        // zero or below sends LevelComplete again.
        if (Constants.totalFoodPerLevel[UserPrefs.currentEpisode - 1, UserPrefs.currentLevel - 1] <= 0)
        {
            GameObject.FindGameObjectWithTag("Player").SendMessage("LevelComplete");
        }
        Destroy(this.gameObject,1.5f);
        civilianDeath = true;
    }

    float calculateDistance()
    {
        // The Player-tagged object is looked up again on every call, that is, each frame while
        // below the height threshold.
        return Vector3.Distance(gameObject.transform.position, GameObject.FindGameObjectWithTag("Player").transform.position);
    }
}
