/*
 * Gives a boat a new texture each time the player hits it, and sinks it once the textures run out;
 * with three textures, hits one to three swap textures and the fourth starts the sink.
 */
using UnityEngine;

public class ChangeBoatTexture : MonoBehaviour {

    public Texture[] boatTextures;
    int arrayPos;
    bool sinkBoat;

    bool checkBoatDestroy;

	// Use this for initialization
	void Start () 
    {
        checkBoatDestroy = false;
        arrayPos = 0;
	}
	
	// Update is called once per frame
	void Update () 
    {
        if(sinkBoat)
        {
            transform.position = new Vector3(transform.position.x, transform.position.y - 0.01f, transform.position.z);
		    // The drop and tilt are fixed amounts per frame, so the sink speed follows the frame
		    // rate.
		    transform.localRotation = Quaternion.Euler(new Vector3(transform.eulerAngles.x + 0.01f, transform.eulerAngles.y,transform.eulerAngles.z - 0.01f));
		    if(!checkBoatDestroy)
		    {
		        // The flag makes the four-second Destroy get scheduled once, although Update runs
		        // every frame.
		        checkBoatDestroy = true;
                Destroy(gameObject,4.0f);
		    }
        }
	}
    void OnCollisionEnter(Collision collisionInfo)
    {
        if(collisionInfo.gameObject.tag == "Player")
        {
            if(arrayPos < boatTextures.Length)
            {
                Debug.LogError("Changing texture " + arrayPos);
                renderer.material.mainTexture = boatTextures[arrayPos];
                arrayPos++;
            }
            else
            {
                sinkBoat = true;
            }
        }
        else if(collisionInfo.gameObject.name == "Large_Env_ground")
        {
            // Touching the ground stops the sinking, but an already scheduled Destroy still
            // removes the boat.
            sinkBoat = false;
        }
    }

}
