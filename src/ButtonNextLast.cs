/*
 * Refreshes the previous and next mission buttons every frame from the shared UserPrefs mission
 * state: the right button hides on the environment's last mission and the left button hides on
 * mission 1.
 */
using UnityEngine;

//--------------------------------------------------------------------------
//--------------------------------------------------------------------------
public class ButtonNextLast : MonoBehaviour
{
	public GameObject leftButton;
	public GameObject rightButton;
	
	//--------------------------------------------------------------------------
	//--------------------------------------------------------------------------
	private void Start()
	{
		
	}//void Start()
	
	//--------------------------------------------------------------------------
	//--------------------------------------------------------------------------
	private void Update()
	{
		// The test is exact equality, so a mission number above the environment's total still
		// shows the right button.
		if(UserPrefs.currentMissionNo == UserPrefs.totalMissions[UserPrefs.currentEnvironmentNo])
		{
			rightButton.SetActive(false);
		}
		else
		{
			rightButton.SetActive(true);
		}
		
		// Mission numbers start at 1 here, matching the currentMissionNo - 1 indexing used
		// elsewhere.
		if(UserPrefs.currentMissionNo == 1)
		{
			leftButton.SetActive(false);
		}
		else
		{
			leftButton.SetActive(true);
		}
			
	}//void Update()
	
}//public class ButtonNextLast : MonoBehaviour
