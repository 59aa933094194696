/*
 * Fills a mission briefing for UserPrefs.currentMissionNo from MissionManager.mission at index
 * currentMissionNo - 1, showing the cash reward, one or two target dino sprites with kill labels,
 * and a random hint. Start fills the stats and then scrolls the draggable panel by an amount based
 * on the mission number. setStats is public and is run again by UnlockMissionMenuManager after an
 * unlock, so it must reset anything a previous mission left visible.
 */
using UnityEngine;

public class MissionStatsController : MonoBehaviour 
{
	public UILabel hintLabel;
	//--------------------------------------------------------------------------
	//--------------------------------------------------------------------------
	public GameObject DinoSprite1;
	public GameObject DinoSprite2;
	public GameObject Target1;
	public GameObject Target2;
	public GameObject Cash;
	
	//--------------------------------------------------------------------------
	//--------------------------------------------------------------------------
	string[] dinosSprites = {"VELOCIRAPTOR",
							"TYRANNOSAURAS",
							"STEGOSAURAS",
							"SPINOSAURAS",
							"PARASAUROLOPHUS",
							"DIPLODOCUS",
							"COMPSOGNATHUS"};//string[] dinosSprites
	
	//--------------------------------------------------------------------------
	//--------------------------------------------------------------------------
	string[] hints = {"Keep your distance with the Dino. If you go too close, they'll notice you",
					"Use your Digital Distance Finder. It will tell you how close your target Dino is",
					"If you are being attacked, try to take a headshot in order to do max damage",
					"Sometimes running is your last resort to save your life",
					"Carnivorous Dinos will attack if you go inside their alert range",
					"Herbivorous Dinos will not attack even if you go pretty close to them",
					"Herbivorous Dinos may attack you if you shoot them, so be careful",
					"Always equip the recommended weapon if you want to survive in this Jungle",
					"Dinos are very clever. They'll detect you if you go too close"};//string[] hints
					
					
	//--------------------------------------------------------------------------
	//--------------------------------------------------------------------------
	public UIPanel panel;
	/// <summary>
	/// Scrolled in setPanelSeting, but only when panel is also assigned.
	/// </summary>
	public UIDraggablePanel dragePanel;
	
	//--------------------------------------------------------------------------
	//--------------------------------------------------------------------------

	private void Start()
	{
		setStats();
		setPanelSeting();
	}//Start
	
	/// <summary>
	/// Missions 1 to 4 do not scroll. Mission 5 moves x by -(5-2)*200 = -600, mission 15 by -2600,
	/// and mission 16 by -(16-6)*200 = -2000.
	/// </summary>
	private void setPanelSeting()
	{
		if(panel)
		{
			if( UserPrefs.currentMissionNo > 4 && UserPrefs.currentMissionNo < 16)
			{
				dragePanel.MoveRelative(new Vector3((-(UserPrefs.currentMissionNo-2)* 200), 0, 0));
			}
			else if( UserPrefs.currentMissionNo >= 16)
			{
				dragePanel.MoveRelative(new Vector3((-(UserPrefs.currentMissionNo-6)* 200), 0, 0));
			}
		}
	}//setPosition
	
	public void setStats()
	{
		// Hiding the second slot first stops a one-dino mission from keeping the second dino of an
		// earlier mission when setStats runs again.
		DinoSprite2.SetActive(false);
		Target2.SetActive(false);

		int cash = MissionManager.mission[UserPrefs.currentMissionNo - 1].cashToEarn;
		Cash.GetComponent<UILabel>().text = "EARN " + cash + " CASH";
		// The DinoNames entry's GetHashCode is used as the array index. For an int-backed enum
		// this is its numeric value, so value 0 picks VELOCIRAPTOR, and the enum order must line
		// up with dinosSprites.
		DinoSprite1.GetComponent<UISprite>().spriteName = dinosSprites [ MissionManager.mission[UserPrefs.currentMissionNo - 1].DinoNames[0].GetHashCode() ];
		DinoSprite1.GetComponent<UISprite>().MakePixelPerfect();
		// With Targets[0] = 2, the text reads "KILL  2x1 " followed by the dino name.
		Target1.GetComponent<UILabel>().text = "KILL  "+MissionManager.mission[UserPrefs.currentMissionNo - 1].Targets[0] + "x1 " + MissionManager.mission[UserPrefs.currentMissionNo - 1].DinoNames[0].ToString();
		
		// The second slot is shown only for exactly two dinos. Any further entries are ignored.
		if(MissionManager.mission[UserPrefs.currentMissionNo - 1].DinoNames.Length == 2)
		{
			DinoSprite2.SetActive(true);
			DinoSprite2.GetComponent<UISprite>().spriteName = dinosSprites [ MissionManager.mission[UserPrefs.currentMissionNo - 1].DinoNames[1].GetHashCode() ];
			DinoSprite2.GetComponent<UISprite>().MakePixelPerfect();
			Target2.SetActive(true);
			Target2.GetComponent<UILabel>().text = "KILL  "+MissionManager.mission[UserPrefs.currentMissionNo - 1].Targets[1] + "x1 " + MissionManager.mission[UserPrefs.currentMissionNo - 1].DinoNames[1].ToString();
		}
		
		if(hintLabel)
		{
			// The integer Random.Range excludes its maximum, so any of the nine hints can be
			// picked.
			hintLabel.text = hints[Random.Range(0,hints.Length)];
		}
	}
}
