using UnityEngine;

public class EnemySelfCreator : MonoBehaviour
{
	public Transform preferedDestination;
	public MissionControler.EnemyStartingStance enemyStartingStance;
	private AnimationController.SoldierController soldierController;
	public bool isBoss;
	public bool isHighValueTarget;
	public string TextToDisplayUponDeath;
	public MissionControler.ActionPose actionPose;
	public float waitToReloacteTime = 5;
	public EscapeDestination escapeDestination;
	public bool isBackUpEnemy;
	public MiniMission minimission;
    public bool isObjectiveDino;

	/// <summary>
	/// The controller is cleared after the first animate call, so only the first of setWalk or
	/// setRun takes effect; later calls do nothing. setDeathText looks the soldier up itself.
	/// </summary>
	public void setWalk(){
		if(soldierController){
			soldierController.animate(AnimationController.CharacterAnimationEnum.WALK);
			soldierController = null;
		}
	}
	public void setRun(){
		if(soldierController){
			soldierController.animate(AnimationController.CharacterAnimationEnum.RUNANDATTACK);
			soldierController = null;
		}
	}

	public void setDeathText(){
		GetComponentInChildren<AnimationController.SoldierController>().setDisplayText(TextToDisplayUponDeath);
	}
}
