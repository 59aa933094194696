using UnityEngine;

/// <summary>
/// Refreshes the levels screen's gun panel and recommended-item buttons after an item is equipped.
/// </summary>
public class LevelScreenStatus : MonoBehaviour
{
	public void setStatus()
	{
		MissionScreenStatus status = GetComponent<MissionScreenStatus>();
		if (status) status.SetGunsStatus();
	}
}
