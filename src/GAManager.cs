using UnityEngine;

/// <summary>
/// Stands in for the analytics service, which is not reached here: each design event goes to the
/// log.
/// </summary>
public class GAManager : SingeltonBase<GAManager> {
	public void LogDesignEvent(string eventName) {
		Debug.Log("Design event: " + eventName);
	}
}
