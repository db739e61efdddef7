// Stands in for the Tapstream SDK, the install-attribution service: no session is opened here;
// Create writes to the log the session it would open, with the config's values.
using System.Collections.Generic;
using System.Linq;

public class Tapstream {
	public class Config {
		internal readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public void Set(string key, object value) { values[key] = value; }
	}

	public static void Create(string accountName, string developerSecret, Config config) {
		UnityEngine.Debug.Log("Tapstream: session for " + accountName + " with " + string.Join(", ", config.values.Select(v => v.Key + "=" + v.Value)));
	}
}
