/*
 * Shows mainTutorial when the current mission number is 1, and otherwise leaves it unchanged.
 */
using UnityEngine;

public class TutorialLevelController : MonoBehaviour {
			
	public GameObject mainTutorial;
	
	void Start () {
		
		if(UserPrefs.currentMissionNo == 1){
			mainTutorial.SetActive(true);	
		}
	}
	

	void Update () {
		
	}
}
