/*
 * Draws the mission grid for the current environment and seeds first-run progress. When the stored
 * counts are zero, Start marks level 1 as played and unlocked and weapon 1 as unlocked and
 * selected, saving each change. It then calls setMissionDetails, which gives each level tile its
 * dino sprite, two-digit number, lock icons and selection highlight. The static checks are also
 * used by MainMManager.
 */
using UnityEngine;

public class MainScreenStatus : MonoBehaviour {
	
	public GameObject[] levels;
	/// <summary>
	/// Order must match the indexes returned by dinoSprite.
	/// </summary>
	private string[] dinosSprites = {"compsognathus_","diplodocus_", "parasaurolophus_","spinosaurus_", "stegosaurus_","tyrannosaurus_","velociraptor_"};
	
	
	// Use this for initialization
	void Start () {
		
		if(UserPrefs.unlockedLevelsCount[UserPrefs.currentEnvironmentNo] == 0){
			UserPrefs.playedLevels[UserPrefs.currentEnvironmentNo,0] = 1;
			UserPrefs.playedLevelsCount[UserPrefs.currentEnvironmentNo]++;
			
			UserPrefs.unlockedLevels[UserPrefs.currentEnvironmentNo,0] = 1;
			UserPrefs.unlockedLevelsCount[UserPrefs.currentEnvironmentNo]++;
			
			UserPrefs.Save();
		}
		
		if(UserPrefs.unlockedWeaponsCount == 0){
			UserPrefs.unlockedWeapons[0] = 1;
			UserPrefs.unlockedWeaponsCount = 1;
			UserPrefs.selectedWeapons = new int[1] {1};
			UserPrefs.Save();
		}
		setMissionDetails();
	}
	
	public void setMissionDetails(){
		//set the unlocked levels
		for(int i=0;i<levels.Length;i++){
			// Tile i reads MissionManager.mission[i] and its first dino name, so more tiles than
			// missions throws an index error.
			levels[i].transform.FindChild("dino").GetComponent<UISprite>().spriteName = dinosSprites[dinoSprite(MissionManager.mission[i].DinoNames[0])];
			levels[i].transform.FindChild("dino").GetComponent<UISprite>().MakePixelPerfect();
			
			// Pads to two digits: tile 0 shows 01, tile 9 shows 10.
			if(i < 9){
				levels[i].transform.FindChild("levelNo").GetComponent<UILabel>().text = "0" + (i+1);
			}
			else{
				levels[i].transform.FindChild("levelNo").GetComponent<UILabel>().text = string.Empty + (i+1);
			}
			
			if(LevelIsUnlocked(i+1,UserPrefs.currentEnvironmentNo)){
				levels[i].transform.FindChild("lock").GetComponent<UISprite>().enabled = false;
				levels[i].transform.FindChild("lock (1)").GetComponent<UISprite>().enabled = false;
			}
			if((i+1) == UserPrefs.currentMissionNo){
				levels[i].transform.FindChild("select").GetComponent<UISprite>().enabled = true;
			}
			else{
				levels[i].transform.FindChild("select").GetComponent<UISprite>().enabled = false;
			}
		}
	}
	
	public static bool LevelIsPlayed(int levelNo, int environmentNo) {
		// Scans only the first playedLevelsCount entries of the row, with that count taken from
		// the current environment rather than environmentNo.
		for(int i=0; i<UserPrefs.playedLevelsCount[UserPrefs.currentEnvironmentNo]; i++) {
			if(UserPrefs.playedLevels[environmentNo,i] == levelNo)
				return true;
		}
		
		return false;
	}

	
	public static bool LevelIsUnlocked(int levelNo, int environmentNo) {
		
		// Level 1 counts as unlocked whatever is stored.
		if(levelNo == 1)
			return true;
		
		for(int i=0; i<UserPrefs.unlockedLevelsCount[UserPrefs.currentEnvironmentNo]; i++) {
			if(UserPrefs.unlockedLevels[environmentNo,i] == levelNo)
				return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Names not listed fall back to index 0.
	/// </summary>
	public int dinoSprite(AnimalEnums.Name name){
		if(name == AnimalEnums.Name.Compsognathus) return 0;
		if(name == AnimalEnums.Name.Diplodocus) return 1;
		if(name == AnimalEnums.Name.Parasaurolophus) return 2;
		if(name == AnimalEnums.Name.Spinosauras) return 3;
		if(name == AnimalEnums.Name.Stegosauras) return 4;
		if(name == AnimalEnums.Name.Tyrannosauras) return 5;
		if(name == AnimalEnums.Name.Velociraptor) return 6;
		return 0;
		
	}
}
