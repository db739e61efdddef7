using UnityEngine;

public class Tes : MonoBehaviour {


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Fires only with a trigger collider and a Rigidbody involved.
	/// </summary>
	void OnTriggerEnter(Collider other)
    {
        Debug.LogError("Fish eaten");
    }
	void OnCollisionEnter(Collision collisionInfo)
    {
        Debug.LogError("collisionInfo" + collisionInfo.gameObject.name);        
    }
}
