using System.Collections;
using UnityEngine;

/// <summary>
/// The mission being played: its data and the live counts of targets and kills.
/// </summary>
public class CurrentMission
{
	public MissionControler.MissionInfo missionInfo;
	public int TotalEnemiesToKill;
	public int enemyKilled;
	public int TotalTime;
	public bool IsSuccessUponTimeEnd;
	public bool IsObjectiveAciveDone;

	public CurrentMission(MissionControler.MissionInfo info)
	{
		missionInfo = info;
		TotalTime = info.totalTime;
		IsSuccessUponTimeEnd = info.successUponTimeEnd;
	}

	/// <summary>
	/// Once every target is down the last-bullet sequence starts, which ends in LEVELCOMPLETE.
	/// </summary>
	public void LevelComplete()
	{
		if (TotalEnemiesToKill - enemyKilled <= 0)
		{
			MissionManager.LastBulletAnimation();
		}
	}

	/// <summary>
	/// The kidnapper's kill is counted right after this call, so the check waits a frame.
	/// </summary>
	public void respawnRemainingEnemies()
	{
		SingeltonBase<GameManager>.Instance.StartCoroutine(checkNextFrame());
	}

	/// <summary>
	/// A soldier died (MiniMission has already moved it if it comes back).
	/// </summary>
	public void respawnRemainingEnemies(GameObject diedEnemy)
	{
		LevelComplete();
	}

	IEnumerator checkNextFrame()
	{
		yield return null;
		if (MissionManager.currentMission == this) LevelComplete();
	}
}
