using UnityEngine;

/// <summary>
/// Sends the game's design events to the analytics service.
/// </summary>
public class GAManager : SingeltonBase<GAManager>
{
	public void LogDesignEvent(string eventId)
	{
		GameAnalytics.NewDesignEvent(eventId);
	}
}
