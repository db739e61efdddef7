/// <summary>
/// The player's choices, read by every script. Episode and level are 1-based.
/// </summary>
public class UserPrefs {
	public static int currentEpisode = 1;
	public static int currentLevel = 1;
	// 1 for tilt, 2 for the on-screen joystick.
	public static int accelerometerFactor = 1;
	public static int currentVehicle = 1;
	public static bool isGameInPlayMode;
}
