/*
 * Points a tagged 3D arrow at the current checkpoint. NavigationNode triggers supply each
 * checkpoint. At the last node the target becomes a random visible enemy taken from a MiniMission
 * instead. In missions 1 to 3, FixedUpdate hides the arrow until IntroduceNavigationArrow reveals
 * it.
 */
using UnityEngine;
using System.Collections;

public class NavigationController : MonoBehaviour {
	
	private GameObject arrow3d;
	private Vector3 dir = new Vector3(0,0,0);
	private GameObject Player;
	private float damping = 6f;
	private MiniMission[] miniMissions;
	Renderer arrow3dRendrer;
	/// <summary>
	/// Once true, the shown code never clears it, so NavigationNode stops sending checkpoints after
	/// the last node.
	/// </summary>
	public bool isLastNode = false;
	public Transform currentCheckPoint;
	public Vector3 anglesAdjustment = Vector3.zero;
	private bool ArrowBlinking = false;
	// Use this for initialization
	void Start () {
	 	arrow3d = GameObject.FindWithTag("Arrow3D");
		Player = GameObject.FindWithTag("ActivePlayer");
	}

	const float blinkTime = 3f;
	public void setCurrentCheckPoint(Transform checkpoint, bool isLastNode) {
		if (isLastNode) {
			this.isLastNode = isLastNode;
			setNewEnemyCheckPoint();
		}
		else
			currentCheckPoint = checkpoint;
	}

	public void setNewEnemyCheckPoint() {
		if (isLastNode) {
			bool foundMiniMission = false;
			if (miniMissions == null)
				miniMissions = FindObjectsOfType(typeof(MiniMission)) as MiniMission[];
			for (int i=0;i<miniMissions.Length;i++){
				if (miniMissions[i].enemyVisibleList != null && miniMissions[i].enemyVisibleList.Count > 0) {
					// The upper bound is exclusive, so for a Count of 3 the index is 0, 1 or 2.
					// The first MiniMission with a non-empty list wins.
					int randomIndex = UnityEngine.Random.Range(0,miniMissions[i].enemyVisibleList.Count);
					currentCheckPoint = miniMissions[i].enemyVisibleList[randomIndex].transform;
					foundMiniMission = true;
					break;
				}
			}
			// With no visible enemy the target becomes null, and FixedUpdate then stops turning
			// the arrow.
			if (!foundMiniMission)
				currentCheckPoint = null;
		}
		
	}
	
	void FixedUpdate () {
		if (arrow3d && currentCheckPoint) {
			Quaternion rot = Quaternion.LookRotation(currentCheckPoint.position - arrow3d.transform.position);
		    // Slerp with deltaTime × 6 eases the arrow toward the target instead of snapping to
		    // it.
		    arrow3d.transform.rotation = Quaternion.Slerp(arrow3d.transform.rotation, rot, Time.deltaTime * damping);
			// The x angle is forced to 0 so the arrow stays level, and the anglesAdjustment
			// offsets are added to y and z.
			arrow3d.transform.localEulerAngles = new Vector3(0,arrow3d.transform.localEulerAngles.y+anglesAdjustment.y,arrow3d.transform.localEulerAngles.z+anglesAdjustment.z);
		}
		else if (arrow3d == null){
			arrow3d = GameObject.FindWithTag("Arrow3D");		
		}
		// The arrow is hidden on every step until activeArrow sets ArrowBlinking.
		if(UserPrefs.currentMissionNo <= 3 && arrow3d && !ArrowBlinking)
			arrow3d.SetActive(false);
	}
	
	public void BlinkArrow() {
		if (arrow3d) {
			arrow3dRendrer = arrow3d.GetComponentInChildren<Renderer>();
			// Over 3 s this tweens the arrow's renderer child to local y -0.14 and scale 1.
			// WaitForBlinking is called after 2 s.
			iTween.MoveTo(arrow3dRendrer.gameObject,iTween.Hash("y",-0.14f,"time",blinkTime,"islocal",true));
			iTween.ScaleTo(arrow3dRendrer.gameObject,iTween.Hash("x",1f,"y",1f,"time",blinkTime,"islocal",true));
			Invoke("WaitForBlinking",blinkTime-1f);
		}
	}
	public void IntroduceNavigationArrow() {
		Invoke("activeArrow",1f);
	}
	
	void activeArrow(){
		if (arrow3d) {
			// Setting this stops FixedUpdate from hiding the arrow again in missions 1 to 3.
			ArrowBlinking = true;
			arrow3d.SetActive(true);
			arrow3dRendrer = arrow3d.GetComponentInChildren<Renderer>();
			iTween.MoveTo(arrow3dRendrer.gameObject,iTween.Hash("y",-2.2f,"time",0.01f,"islocal",true));
			iTween.ScaleTo(arrow3dRendrer.gameObject,iTween.Hash("x",1.6f,"y",1.6f,"time",0.01f,"islocal",true));
		}
	}
	
	public void WaitForBlinking() {
	}
	
	/// <summary>
	/// Turns the renderer off and on in 0.8 s cycles until the time passes. arrow3dRendrer must
	/// already be set by BlinkArrow or activeArrow.
	/// </summary>
	IEnumerator Blink(float time)
	{
		float endTime = Time.time + time;
		while(Time.time < endTime) {
			arrow3dRendrer.enabled = false;
			yield return new WaitForSeconds( 0.4f );
			arrow3dRendrer.enabled = true;
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.ARROW_BLINK);
			yield return new WaitForSeconds( 0.4f );
		}
	}
}
