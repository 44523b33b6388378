using UnityEngine;

public class EventUtil
{
	/// <summary>
	/// Records an analytics event; with no analytics service here, it goes to the log.
	/// </summary>
	public static void CheckEvent(string eventName)
	{
		Debug.Log("event:" + eventName);
	}
}
