/*
 * Fills the mission-selection screen from saved progress in UserPrefs and mission data in
 * MissionManager. On Start it gives the current environment its first level, and gives the player
 * a first weapon if none is unlocked yet, saving after each change; it then calls
 * SetStatusOfMissions. That method scrolls the grid to the current mission, marks its slider dot,
 * and fills the recommended-weapon icons, the kit and timer counts, the selected-gun details,
 * prices and buy buttons, and each mission's lock, stars and image. Most objects are found by tag
 * or name, and a mission's number is parsed from the name of an ancestor object.
 */
using UnityEngine;

public class MissionScreenStatus : MonoBehaviour {
	private string[] itemsSprites = {"05", "06", "04", "01", "03", "02", "medical-kit-pack1", "medical-kit-pack2", "medical-kit-pack3", "armor1", "armor2", "armor3", "armor4"};
	public GameObject[] missions;
	public GameObject missionsPanel;
	public GameObject missionsGrid;
	// Use this for initialization
	void Start () 
	{
		
		// On a first visit to this environment, level 1 is recorded as both played and unlocked in
		// slot 0, and both counts are raised so that later scans include that slot.
		if (UserPrefs.unlockedLevelsCount[UserPrefs.currentEnvironmentNo] == 0)
		{
			UserPrefs.playedLevels[UserPrefs.currentEnvironmentNo, 0] = 1;
			UserPrefs.playedLevelsCount[UserPrefs.currentEnvironmentNo] = UserPrefs.playedLevelsCount[UserPrefs.currentEnvironmentNo] + 1;
			UserPrefs.unlockedLevels[UserPrefs.currentEnvironmentNo , 0] = 1;
			UserPrefs.unlockedLevelsCount[UserPrefs.currentEnvironmentNo] = UserPrefs.unlockedLevelsCount[UserPrefs.currentEnvironmentNo] + 1;
			UserPrefs.Save();
		}
		// With no weapon unlocked, weapon 1 becomes unlocked and the only selected weapon.
		// selectedWeapons holds 1-based numbers, which SetStatusofWeapons lowers by one to index
		// its sprite table.
		if (UserPrefs.unlockedWeaponsCount == 0)
		{
			UserPrefs.unlockedWeapons[0] = 1;
			UserPrefs.unlockedWeaponsCount = 1;
			UserPrefs.selectedWeapons = new int[1]{1};
			UserPrefs.Save();	
		}
		SetStatusOfMissions ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void disableMissions(int id)
	{
		missionsPanel.SetActive (false);
	}

	public void SetStatusOfMissions ()
	{
		// GameObject.Find sees only active objects, so this call does nothing while the
		// MissionsGrid object is inactive or absent.
		if (!GameObject.Find("MissionsGrid")) return;
		// The grid moves 1260 units left for each mission after the first; for mission 3, x = 2 *
		// -1260 + 4.3 = -2515.7.
		missionsGrid.transform.localPosition = new Vector3((UserPrefs.currentMissionNo-1)*-1260+4.3f,158.5738f,-5.050786f);
		// The same number is passed as both previous and current, so only that dot gets the
		// pressed sprite and the other dots keep their sprites.
		SingeltonBase<SliderIndicator>.Instance.Set (UserPrefs.currentMissionNo, UserPrefs.currentMissionNo);
		SetStatusOfRecommendedWeapons ();
		foreach (GameObject go in GameObject.FindGameObjectsWithTag("MissionHealthLabel"))
		{
			go.GetComponent<UILabel>().text = UserPrefs.totalHealthKits.ToString();
		}
		foreach (GameObject go in GameObject.FindGameObjectsWithTag("MissionTimerLabel"))
		{
			go.GetComponent<UILabel>().text = UserPrefs.timeFreezers.ToString();
		}
		SetGunsStatus ();

		// Mission objects are found by name with the 1-based number appended, such as gold3 and
		// lock3, while starsOnMissions and MissionManager.mission are read 0-based at i-1.
		for (int i=1 ; i<=UserPrefs.totalMissions[UserPrefs.currentEnvironmentNo]; i++)
		{
			UISprite golds = GameObject.Find("gold"+i).GetComponent<UISprite>();
			UISprite locks = GameObject.Find("lock"+i).GetComponent<UISprite>();
			UISprite images = GameObject.Find("Sprite (mission-view)"+i).GetComponent<UISprite>();
			// The lock sprite is only ever hidden here and is never shown again.
			if (LevelIsUnlocked(i,UserPrefs.currentEnvironmentNo))
			{
				locks.enabled = false;
			}
			// Zero stars hides the gold sprite; otherwise the star count itself is the sprite
			// name, so 2 stars selects the sprite "2".
			if (UserPrefs.starsOnMissions[i-1] == 0)
			{
				golds.enabled = false;
			}
			else
			{
				golds.spriteName = UserPrefs.starsOnMissions[i-1].ToString();
			}
			images.spriteName = MissionManager.mission[i-1].missionImage;
		}
	}
	public void SetStatusofWeapons ()
	{ 
		foreach (GameObject go in GameObject.FindGameObjectsWithTag("GunSprites"))
		{
			// selectedWeapons[0] is 1-based, so weapon 1 maps to itemsSprites[0].
			go.GetComponent<UISprite>().spriteName = itemsSprites[UserPrefs.selectedWeapons[0]-1];
			go.GetComponent<UISprite>().MakePixelPerfect();
		}
		foreach (GameObject go in GameObject.FindGameObjectsWithTag("GunName"))
		{
			// Localization keys are built from the weapon number, so weapon 4 gives gun4Name, and
			// Localize() is called after each key change to apply it.
			go.GetComponent<UILocalize>().key = "gun"+UserPrefs.selectedWeapons[0]+"Name";
			go.GetComponent<UILocalize>().Localize();
		}
		foreach (GameObject go in GameObject.FindGameObjectsWithTag("GunDamage"))
		{
			go.GetComponent<UILocalize>().key = "gun"+UserPrefs.selectedWeapons[0]+"Damage";

			go.GetComponent<UILocalize>().Localize();
		}
		foreach (GameObject go in GameObject.FindGameObjectsWithTag("GunFireRate"))
		{
			go.GetComponent<UILocalize>().key = "gun"+UserPrefs.selectedWeapons[0]+"FireRate";
			go.GetComponent<UILocalize>().Localize();
		}
		foreach (GameObject go in GameObject.FindGameObjectsWithTag("GunReloadTime"))
		{
			go.GetComponent<UILocalize>().key = "gun"+UserPrefs.selectedWeapons[0]+"ReloadTime";
			go.GetComponent<UILocalize>().Localize();
		}
	}
	public void setRecBG()
	{
		foreach (GameObject go in GameObject.FindGameObjectsWithTag("RecGunBG"))
		{
			// The mission number is whatever follows the first seven characters of the
			// grandparent's name; this tag looks two levels up, while the other methods look
			// three. int.Parse throws if that remainder is not a number.
			int missionNo = int.Parse(go.transform.parent.parent.name.Substring(7));
			// recommendedItems is indexed by environment, so each mission can recommend a
			// different item number in each environment.
			int itemNo = MissionManager.mission[missionNo-1].recommendedItems[UserPrefs.currentEnvironmentNo];
			if (StoreMenuStatus.IsWeaponUnlocked(itemNo))
			{
				go.GetComponent<UISprite>().spriteName = "blue_bg";
			}
			else
			{
				go.GetComponent<UISprite>().spriteName = "grey_bg";
			}
		}
	}

	public void SetStatusOfRecommendedWeapons ()
	{
		
		foreach (GameObject go in GameObject.FindGameObjectsWithTag("RecGunSprites"))
		{
			// Icons sit three levels below the mission's named object, and the recommended item
			// number minus one indexes the shared sprite table.
			int missionNo = int.Parse(go.transform.parent.parent.parent.name.Substring(7));
			go.GetComponent<UISprite>().spriteName = itemsSprites[MissionManager.mission[missionNo-1].recommendedItems[UserPrefs.currentEnvironmentNo]-1];
			go.GetComponent<UISprite>().MakePixelPerfect();
		}
	}
	public void setItemButton (int missionNo, int itemNo, GameObject gunBuyBtn)
	{
		UIImageButton btn = gunBuyBtn.GetComponent<UIImageButton>();
		// EQUIPPED is shown for a selected weapon or, when the item number is above 9, for a
		// selected shield. Shield numbers are found by subtracting the health-kit and weapon
		// counts from the item number.
		if (StoreMenuStatus.IsWeaponSelected(itemNo) || (StoreMenuStatus.IsShieldSelected(itemNo-(WeaponController.healthKitCount + WeaponController.weaponsCount)) && (itemNo > 9)))
		{	
			
			gunBuyBtn.GetComponentInChildren<UILabel>().text = "EQUIPPED";
			gunBuyBtn.GetComponentInChildren<UISprite>().spriteName = "equipped-up";
			gunBuyBtn.GetComponentInChildren<UISprite>().MakePixelPerfect();
			btn.normalSprite = "equipped-up";
			btn.hoverSprite = "equipped-up";
			btn.pressedSprite = "equipped-up";
			AnimateButton anim = gunBuyBtn.GetComponent<AnimateButton>();
			// AnimateButton and iTween may be missing, so each is checked before it is disabled,
			// and owned items stop animating.
			if (anim)
			{
				anim.enabled = false;
			}
			iTween tween = gunBuyBtn.GetComponent<iTween>();
			if (tween)
			{
				tween.enabled = false;
			}
		}
		else if(StoreMenuStatus.IsWeaponUnlocked(itemNo))
		{
			
			gunBuyBtn.GetComponentInChildren<UILabel>().text = "EQUIP";
			gunBuyBtn.GetComponentInChildren<UISprite>().spriteName = "equip-up";
			gunBuyBtn.GetComponentInChildren<UISprite>().MakePixelPerfect();
			btn.normalSprite = "equip-up";
			btn.hoverSprite = "equip-up";
			btn.pressedSprite = "equip-up";
			AnimateButton anim = gunBuyBtn.GetComponent<AnimateButton>();
			if (anim)
			{
				anim.enabled = false;
			}
			iTween tween = gunBuyBtn.GetComponent<iTween>();
			if (tween)
			{
				tween.enabled = false;
			}
		}
		else
		{	
			// Items not yet unlocked get the animated BUY button, which has its own pressed
			// sprite.
			AnimateButton anim = gunBuyBtn.GetComponent<AnimateButton>();
			if (anim)
			{
				anim.enabled = true;
			}
			gunBuyBtn.GetComponentInChildren<UILabel>().text = "BUY";
			gunBuyBtn.GetComponentInChildren<UISprite>().spriteName = "rec-buy-btn";
			gunBuyBtn.GetComponentInChildren<UISprite>().MakePixelPerfect();
			btn.normalSprite = "rec-buy-btn";
			btn.hoverSprite = "rec-buy-btn";
			btn.pressedSprite = "rec-buy-btn-press";
		}
	}
	public void SetGunsStatus ()
	{
		// The selected-gun details are refreshed before the per-mission prices and buttons.
		SetStatusofWeapons ();
		foreach (GameObject go in GameObject.FindGameObjectsWithTag("GunPrice"))
		{
			int missionNo = int.Parse(go.transform.parent.parent.parent.name.Substring(7));
			int itemNo = MissionManager.mission[missionNo-1].recommendedItems[UserPrefs.currentEnvironmentNo];
			if (StoreMenuStatus.IsWeaponUnlocked(itemNo))
			{	
				
				// An unlocked item hides its price label and, where they exist, both cash holders
				// named with the mission number, such as cashHolder2 and cashHolderC2.
				go.SetActive(false);
				GameObject cashHolder;
				cashHolder = GameObject.Find("cashHolder"+missionNo);
				if (cashHolder != null)
				{
				cashHolder.SetActive(false);
				}
				cashHolder = GameObject.Find("cashHolderC"+missionNo);
				if (cashHolder != null)
				{
				cashHolder.SetActive(false);
				}
			}
			else
			{
				// itemsList is 0-based, so the price for item n comes from entry n-1.
				go.GetComponent<UILabel>().text = WeaponController.itemsList[itemNo-1].Price.ToString();
			}
		}
		foreach (GameObject go in GameObject.FindGameObjectsWithTag("GunBuyBtn"))
		{
			
			int missionNo = int.Parse(go.transform.parent.parent.parent.name.Substring(7));
			int itemNo = MissionManager.mission[missionNo-1].recommendedItems[UserPrefs.currentEnvironmentNo];
			// The button state is decided separately for each mission's recommended item.
			setItemButton(missionNo, itemNo, go  );
		}
	}

	public static bool LevelIsPlayed (int levelNo , int environmentNo)
	{
		// Scans the first playedLevelsCount[currentEnvironmentNo] slots of the environmentNo row
		// for levelNo, and returns false when that count is zero.
		for (int i=0; i < UserPrefs.playedLevelsCount[UserPrefs.currentEnvironmentNo]; i++)
		{
			if (UserPrefs.playedLevels[environmentNo,i] == levelNo)
			{
				return true;
			}
		}
		return false;
	}
	public static bool LevelIsUnlocked(int levelNo , int environmentNo)
	{
		// Level 1 counts as unlocked in every environment without reading any saved data.
		if (levelNo == 1)
		{
			return true;
		}
		// Any other level is found by scanning the unlocked slots in the same way that
		// LevelIsPlayed scans the played ones.
		for (int i=0; i < UserPrefs.unlockedLevelsCount[UserPrefs.currentEnvironmentNo]; i++)
		{
			if (UserPrefs.unlockedLevels[environmentNo,i] == levelNo)
			{
				return true;
			}
		}
		return false;
	}
}
