using UnityEngine;

// On the hostage of a civilian-rescue level. When the time runs out TimerControl starts its death;
// the mission fails once the death has played.
public class CivilianHandler : MonoBehaviour
{
	public Animator animator;
	public float timeToFail = 2f;
	bool isDead;

	public void activeCivilianDeadProcess()
	{
		if (isDead) return;
		isDead = true;
		if (animator) animator.SetBool("Death", true);
		Invoke("failMission", timeToFail);
	}

	void failMission()
	{
		MissionManager.missionFailedReason = "Civilian killed";
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.LEVELFAILSOUND, GameManager.GameState.LEVELFAIL);
	}
}
