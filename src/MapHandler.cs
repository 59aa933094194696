/*
 * Keeps a map marker over its target in the X and Z axes each LateUpdate while preserving the
 * marker's own height. Start snaps OTHER markers once, and for CAMERA or PLAYER it replaces the
 * target with the ModeController's active player. The target can be toggled with a secondary one
 * or replaced directly.
 */
using UnityEngine;

public class MapHandler : MonoBehaviour {

	private ModeController modeController;
	public enum MapObjects{VEHICLE,MACHINE,CAMERA,PLAYER,OTHER};
	public Transform target;
	public MapObjects targetType;
	public Transform secondaryTarget;
	private Transform orginalTarget;
	private float yPos;

	void OnEnable(){

	}

	// Use this for initialization
	void Start () {
		if(targetType==MapObjects.OTHER){
			transform.position = new Vector3 (target.position.x, transform.position.y, target.position.z);
		}else if(targetType==MapObjects.CAMERA){
			// CAMERA markers keep the height they had at Start, since LateUpdate writes yPos
			// rather than the current height.
			yPos = transform.position.y;
		}

		if(targetType==MapObjects.CAMERA||targetType==MapObjects.PLAYER){
			modeController = FindObjectOfType(typeof(ModeController)) as ModeController;
			GameObject player = modeController.getActivePlayer();
			target = player.transform;
		}
		// Captured after Start replaces target with the player, so toggling returns to the player.
		orginalTarget = target;
	}

	void LateUpdate(){
		if(target!=null){
			// PLAYER and OTHER have no case here, so they never move after Start.
			switch (targetType) {
			case MapObjects.VEHICLE:
				transform.position = new Vector3 (target.position.x, transform.position.y, target.position.z);
				// Yaw is the target's plus 180, so a target at 30 gives 210.
				transform.localEulerAngles = new Vector3 (transform.localEulerAngles.x, target.localEulerAngles.y +180, transform.localEulerAngles.z);
				break;
			case MapObjects.CAMERA:
				transform.position = new Vector3 (target.position.x, yPos, target.position.z);
				break;
			case MapObjects.MACHINE:
				transform.position = new Vector3 (target.position.x, transform.position.y, target.position.z);
				break;
			}
		}
	}

	public void SwitchToSecondaryTarget(){
		if(secondaryTarget != null){
			target = (target==orginalTarget)?secondaryTarget:orginalTarget;
		}
	}
	public void updateTarget(Transform target){
		this.target = target;
	}
}
