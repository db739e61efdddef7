using UnityEngine;

public class JetSkiPersonController : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnCollisionEnter(Collision collisionInfo)
    {

        // Attach is matched by name here, not by tag, and nothing counts toward food.
        if (collisionInfo.gameObject.tag == "Player" || collisionInfo.gameObject.name == "Attach")
        {
            Destroy(this.gameObject);
        }


    }
}
