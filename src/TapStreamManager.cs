/// <summary>
/// Starts the Tapstream SDK once, in Start, passing a config that carries the device's unique
/// identifier.
/// </summary>
public class TapStreamManager : UnityEngine.MonoBehaviour
{

	void Start ()
	{
		Tapstream.Config config = new Tapstream.Config ();
		config.Set ( "idfa", UnityEngine.SystemInfo.deviceUniqueIdentifier);
		// Create is called only after the "idfa" value has been set on the config.
		Tapstream.Create ("YOUR_TAPSTREAM_ACCOUNT_NAME", "YOUR_TAPSTREAM_DEVELOPER_SECRET", config);
	}

	void Update ()
	{
		
	}
}
