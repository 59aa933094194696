// Stand-in for the GameAnalytics SDK: records each design event and prints it; nothing is sent anywhere.
using System.Collections.Generic;
using UnityEngine;

public static class GameAnalytics
{
	public static readonly List<string> DesignEvents = new List<string>();

	public static void NewDesignEvent(string eventName)
	{
		DesignEvents.Add(eventName);
		Debug.Log("GameAnalytics design event: " + eventName);
	}
}
