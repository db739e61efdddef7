/*
 * Handles the shark mouth's collisions: a hit on a human object named in the list disables that
 * object's collider, moves it to the EatingPoint object, freezes its rotation and connects it to
 * this object's hinge joint. It then sets the victim's death animation flags, notifies the
 * Player-tagged object, and destroys the victim after one second. The field civilian carries the
 * victim from OnCollisionEnter to createBloodCrush, which spawns a blood effect at its position
 * one second later. Food-counted hits decrement the per-level food total and send LevelComplete
 * once it reaches zero or below, while bullet and mine hits notify the player and pass a value to
 * the health bar.
 */
using UnityEngine;

public class FishEat : MonoBehaviour {

    GameObject bloodCrush;
    GameObject bloodSlats;
    Rigidbody otherBody;

    GameObject sharkMouth;
    GameObject sharkMouthPos;
    Animator sharkAnim;
    Collision civilian;
	// Use this for initialization
	void Start ()
    {

        sharkAnim=GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>();
        bloodCrush = (GameObject)Resources.Load("BloodCrush");
        bloodSlats = (GameObject)Resources.Load("BloodSplat");

	}
	
	// Update is called once per frame
	void Update () {
	
	}
    void OnCollisionEnter(Collision collisionInfo)
    {
        Debug.LogError("collisionInfo :" + collisionInfo.gameObject.name);
        Debug.LogError("colliderInfo :" + this.collider.name);
        // Only these exact object names count as edible people; a renamed or cloned object (for
        // example "Man(Clone)") falls through to the later checks.
        if (collisionInfo.gameObject.name == "Man" || collisionInfo.gameObject.name == "Woman" || collisionInfo.gameObject.name == "ManRagdoll" || collisionInfo.gameObject.name=="Hunter"
            || collisionInfo.gameObject.name == "ShoutingManFull" || collisionInfo.gameObject.name == "ShoutingManHalf")
        {
            Debug.LogError("ManAttack");
            sharkMouthPos = GameObject.Find("EatingPoint");
            sharkMouth = this.gameObject;
            otherBody = collisionInfo.rigidbody;
            // Turning the victim's collider off first stops it from raising further collisions and
            // being counted again while it is held in the mouth.
            collisionInfo.collider.enabled = false;
            // Pitch is forced to 300 degrees while yaw and roll are kept, so the body is tipped
            // into the mouth whatever its facing.
            collisionInfo.transform.rotation = Quaternion.Euler(300,collisionInfo.transform.rotation.eulerAngles.y,collisionInfo.transform.rotation.eulerAngles.z);
            collisionInfo.transform.position = new Vector3(sharkMouthPos.transform.position.x, sharkMouthPos.transform.position.y, sharkMouthPos.transform.position.z);
            otherBody.constraints =
           RigidbodyConstraints.FreezeRotationX |
           RigidbodyConstraints.FreezeRotationY |
           RigidbodyConstraints.FreezeRotationZ;
		    
            sharkMouth.hingeJoint.connectedBody = otherBody;

            civilian = collisionInfo;
            // Setting IsDeath here also makes ManController.manDie skip its own blood effect and
            // food decrement for the same man.
            civilian.gameObject.GetComponent<Animator>().SetBool("IsDeath",true);
            civilian.gameObject.GetComponent<Animator>().SetBool("IsIdle", false);
            civilian.gameObject.GetComponent<Animator>().SetBool("IsSwimming", false);
            civilian.gameObject.GetComponent<Animator>().SetBool("SwimIdle", false);
            GameObject.FindGameObjectWithTag("Player").SendMessage("sharkAttackState");
            Invoke("createBloodCrush", 1f);
            
            Destroy(collisionInfo.gameObject, 1f);

            // Episode and level are 1-based, hence the minus one, for example episode 2, level 3
            // uses entry [1, 2]. Any hit made once the total is already zero or below sends
            // LevelComplete again.
            Constants.totalFoodPerLevel[UserPrefs.currentEpisode - 1, UserPrefs.currentLevel - 1]--;
            if (Constants.totalFoodPerLevel[UserPrefs.currentEpisode - 1, UserPrefs.currentLevel - 1]<= 0)
            {
                GameObject.FindGameObjectWithTag("Player").SendMessage("LevelComplete");
            }

        }

        else if (collisionInfo.gameObject.name == "OldTug")
        {

            // The tug stays in the scene, so its collider is disabled to count it once.
            collisionInfo.collider.enabled = false;
            Constants.totalFoodPerLevel[UserPrefs.currentEpisode - 1, UserPrefs.currentLevel - 1]--;
            if (Constants.totalFoodPerLevel[UserPrefs.currentEpisode - 1, UserPrefs.currentLevel - 1] <= 0)
            {
                GameObject.FindGameObjectWithTag("Player").SendMessage("LevelComplete");
            }
        }
        // This is a separate check, not an else branch, so it is tested after the human and tug
        // cases as well.
        if (collisionInfo.gameObject.tag == "Bullet" || collisionInfo.gameObject.tag == "mine")
        {
            GameObject.FindGameObjectWithTag("Player").SendMessage("fishBleeed");
            HealthManager manageHealth = GameObject.FindGameObjectWithTag("HealthBar").GetComponent<HealthManager>();
            if (collisionInfo.gameObject.tag == "Bullet")
            {
                // A bullet passes 0.1 and a mine passes 0.2 to sethealth, and only the mine also
                // changes the sound state.
                manageHealth.sethealth(0.1f);
            }
            if (collisionInfo.gameObject.tag == "mine")
            {
                SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BLASTSOUND);
                manageHealth.sethealth(0.2f);
            }

        }
        
    }
    void createBloodCrush()
    {
        // The position is read through civilian, the collision stored by the last human hit.
        Instantiate(bloodCrush, civilian.transform.position, Quaternion.identity);
    }
    /// <summary>
    /// eat shows the Player's eating animation for two seconds, after which endEat restores the
    /// idle flag.
    /// </summary>
    void eat()
    {
        sharkAnim.SetBool("IsIdle", false);
        sharkAnim.SetBool("IsEat", true);
        Invoke("endEat", 2f);
    }

    void endEat()
    {
        sharkAnim.SetBool("IsEat", false);
        sharkAnim.SetBool("IsIdle", true);
    }
}
