// Stands in for EasyMobileJoystick, the on-screen joystick asset: the host sets where a finger
// holds it, and whether one does.
using UnityEngine;

public class EasyMobileJoystick : MonoBehaviour {
	public Vector2 position;
	public bool isJoyStickAlive;
}
