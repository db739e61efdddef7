/*
 * Attaches a fisherman to the shark's jaw bone on its first contact with the Player-tagged object
 * or an object tagged Attach. It decrements the level's food total once, sends LevelComplete when
 * that total reaches zero or below, and destroys itself four seconds later. Until then,
 * FixedUpdate keeps re-parenting it to the jaw with physics and collision turned off.
 */
using UnityEngine;

public class FisherManController : MonoBehaviour 
{


    bool isattached;
    GameObject sharkjaw;
    // Use this for initialization
    void Start () 
    {
        isattached = false;
    }
	
	// Update is called once per frame
	void Update () 
    {
	
	}
    void FixedUpdate()
    {
        
        // The jaw only takes the body while it has fewer than two children, and this object counts
        // as one of them once parented.
        if (isattached&& sharkjaw.transform.childCount<2)
        {
            gameObject.rigidbody.isKinematic = true;
            gameObject.collider.enabled = false;
            gameObject.transform.parent = sharkjaw.transform;
            gameObject.transform.localPosition = Vector3.zero;
            gameObject.transform.localRotation = Quaternion.identity;
        }
    }
    void OnCollisionEnter(Collision collisionInfo)
    {

        // The isattached guard limits the food decrement to a single one for each fisherman.
        if (!isattached && (collisionInfo.gameObject.tag == "Player" || collisionInfo.gameObject.tag=="Attach"))
        {
            GameObject player = GameObject.FindGameObjectWithTag("Player");
            sharkjaw = player.transform.FindChild("CATRigRib_cage/CATRigjaw_upper1/CATRigjaw_upper2/CATRigHead_/CATRigJaw_").gameObject;
            isattached = true;

            Constants.totalFoodPerLevel[UserPrefs.currentEpisode - 1, UserPrefs.currentLevel - 1] --;
            if (Constants.totalFoodPerLevel[UserPrefs.currentEpisode - 1, UserPrefs.currentLevel - 1] <= 0)
            {
                GameObject.FindGameObjectWithTag("Player").SendMessage("LevelComplete");
            }

            Destroy(this.gameObject, 4f);
            
        }
    }
}
