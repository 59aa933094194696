/*
 * Fills an environment tile's name from UserPrefs.environments and, for every environment except
 * the first, either hides the lock visuals once enough levels are played or shows how many levels
 * remain.
 */
using UnityEngine;

public class EnvironmentInfo : MonoBehaviour {
	public GameObject envName;
	public int envID;
	public GameObject NoOflevelsToUnlock;
	public GameObject levelsToUnlock;
	public GameObject unlockSprite;
	
	// Use this for initialization
	void Start () {
		envName.GetComponent<UILabel>().text = UserPrefs.environments[envID-1];
		setStatus();
	}
	
	public void setStatus(){
		if(envID != 1){
			// With a requirement of 12 and 9 levels played, the label reads 3; isUnlockAll hides
			// everything regardless of the count.
			if( (UserPrefs.UnlockEnvLevelsCount[envID-1] - UserPrefs.totalLevelsPlayed) <= 0 || UserPrefs.isUnlockAll){
				unlockSprite.SetActive(false);
				NoOflevelsToUnlock.SetActive(false);
				levelsToUnlock.SetActive(false);
			}
			else{
				levelsToUnlock.GetComponent<UILabel>().text = (UserPrefs.UnlockEnvLevelsCount[envID-1] - UserPrefs.totalLevelsPlayed) + string.Empty;
				NoOflevelsToUnlock.GetComponent<UILabel>().text = "levels to go";
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
