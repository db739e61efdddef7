/*
 * Places the object it is attached to at a fixed start position and heading, chosen by episode and
 * level, once when the scene starts. Start calls CarPositions, which handles only episode 1 and
 * passes on to CarPositionFirstEpisode, a chain of level checks from 1 to 18. For any other
 * episode or level nothing runs, so the object stays where the scene put it.
 */
using UnityEngine;

public class CarPosition : MonoBehaviour {

	// Use this for initialization
	void Start () {

        // Placement runs once here and not in Update, so the object is set only at scene start and
        // can then move freely.
        CarPositions();
	
	}
	
	// Update is called once per frame
	void Update () {

	
	}
    void CarPositions()
    {
        // UserPrefs.currentEpisode is read at this moment, and any value but 1 skips placement
        // entirely.
        if (UserPrefs.currentEpisode == 1)
        {
            CarPositionFirstEpisode();
        }
    }
    void CarPositionFirstEpisode()
    {
        if (UserPrefs.currentLevel ==1 )
        {
            // Each branch assigns a world-space position, replacing the scene position rather than
            // offsetting it.
            gameObject.transform.position = new Vector3(323.7548f, 140.1595f, -749.3263f);
            // Rotate turns relative to the current rotation, so Rotate(0, 0, 0) keeps the scene
            // heading; only the branches with a nonzero y change it.
            gameObject.transform.Rotate(0, 0, 0);
        }
        else if (UserPrefs.currentLevel == 2)
        {
            gameObject.transform.position = new Vector3(323.7238f, 124.059f,-909.3173f);
            gameObject.transform.Rotate(0, 0, 0);
        }
        else if (UserPrefs.currentLevel == 3)
        {
            gameObject.transform.position = new Vector3(15.91214f, 140.8752f, -15.61872f);
            gameObject.transform.Rotate(0, 0, 0);
        }
        else if (UserPrefs.currentLevel == 4)
        {
            gameObject.transform.position = new Vector3(268.3428f, 139.9232f, 72.89603f);
            gameObject.transform.Rotate(0, 0, 0);
        }
        else if (UserPrefs.currentLevel == 5)
        {
            gameObject.transform.position = new Vector3(8.286033f, 108.8472f, 653.5096f);
            // The 180 degree y turn is added to the scene heading, so a scene yaw of 0 ends at 180
            // and a scene yaw of 90 ends at 270.
            gameObject.transform.Rotate(0, 180, 0);
        }
        else if (UserPrefs.currentLevel == 6)
        {
            gameObject.transform.position = new Vector3(336.2655f, 116.2068f, -909.4532f);
            gameObject.transform.Rotate(0, 0, 0);
        }
        else if (UserPrefs.currentLevel == 7)
        {
            gameObject.transform.position = new Vector3(336.2655f, 116.2068f, 658.8399f);
            gameObject.transform.Rotate(0, 180, 0);
        }
        else if (UserPrefs.currentLevel == 8)
        {
            gameObject.transform.position = new Vector3(16.43307f, 116.2068f, -57.5036f);
            gameObject.transform.Rotate(0, 0, 0);
        }
        else if (UserPrefs.currentLevel == 9)
        {
            gameObject.transform.position = new Vector3(335.9001f, 116.2068f, -130.1224f);
            gameObject.transform.Rotate(0, 180, 0);
        }
        else if (UserPrefs.currentLevel == 10)
        {
            gameObject.transform.position = new Vector3(305.8753f, 116.2068f, 165.6154f);
            gameObject.transform.Rotate(0, 90, 0);
        }
        else if (UserPrefs.currentLevel == 11)
        {
            gameObject.transform.position = new Vector3(5.429771f, 120.6232f, -840.2075f);
            gameObject.transform.Rotate(0, 0, 0);
        }
        else if (UserPrefs.currentLevel == 12)
        {
            gameObject.transform.position = new Vector3(310.1014f, 120.6232f, -692.5066f);
            gameObject.transform.Rotate(0, 0, 0);
        }
        else if (UserPrefs.currentLevel == 13)
        {
            gameObject.transform.position = new Vector3(15.3269f, 120.6232f, -692.5066f);
            gameObject.transform.Rotate(0, 0, 0);
        }
        else if (UserPrefs.currentLevel == 14)
        {
           gameObject.transform.position = new Vector3(312.7436f, 120.6232f, -625.6882f);
            gameObject.transform.Rotate(0, 0, 0);
        }
        else if (UserPrefs.currentLevel == 15)
        {
            gameObject.transform.position = new Vector3(312.7436f, 120.6232f,-7.681836f);
            gameObject.transform.Rotate(0, 0, 0);
        }
        else if (UserPrefs.currentLevel == 16)
        {
          // Level 16 uses the same position as level 12.
          gameObject.transform.position = new Vector3(310.1014f, 120.6232f, -692.5066f);
            gameObject.transform.Rotate(0, 0, 0);
        }
        else if (UserPrefs.currentLevel == 17)
        {
            gameObject.transform.position = new Vector3(328.8988f, 127.1213f, -499.3641f);
            gameObject.transform.Rotate(0, 0, 0);
        }
        else if (UserPrefs.currentLevel == 18)
        {
            gameObject.transform.position = new Vector3(-52.47876f, 122.2481f, -400.8812f);
            // A yaw of 349.75 degrees is the same as turning 10.25 degrees the other way.
            gameObject.transform.Rotate(0, 349.75f, 0);
        }
    
    }

}
