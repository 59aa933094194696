/*
 * Drives a refill-energy popup. On the object named RefillAnchor, Start sets the skull price and
 * the minutes shown, both taken from current energy. On the cancel and ok buttons, OnClick closes
 * the popup and returns to the previous game state, and ok also spends skulls to fill energy.
 */
using UnityEngine;

public class RefillEnergyEventListner : MonoBehaviour {
    public UILabel skullsLabel;
    /// <summary>
    /// Static, so the price set by the RefillAnchor instance is seen by the ok button's instance.
    /// </summary>
    private static int skullsCost;
	// Use this for initialization
	void Start () {
        if (gameObject.name == "RefillAnchor")
        {
            float totalMins = 0;
            if (UserPrefs.userEnergy < 40)
            {
                skullsLabel.text = "20"+"";
                skullsCost = 20;
                // Energy 25 shows 30 minutes at 20 skulls; energy 70 takes the else branch and
                // shows 60 minutes at 12 skulls.
                totalMins = Mathf.Round((40 - UserPrefs.userEnergy) * 2);
            }
            else
            {
                skullsLabel.text = "12"+"";
                skullsCost = 12;
                totalMins = Mathf.Round((100 - UserPrefs.userEnergy) * 2);
            }
            GameObject.Find("minsLabel").GetComponent<UILabel>().text = totalMins + "";
        }
       
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    void OnClick()
    {
       
        // Clicks act only while the refill popup state is current.
        if(SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.REFILLENERGY){
        if (gameObject.name == "cancelBtn")
        {
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
            SingeltonBase<GameManager>.Instance.SetCurrentGameState(SingeltonBase<GameManager>.Instance.GetPreviousGameState());
            Destroy(GameObject.FindGameObjectWithTag("RefillEnergy"));
            MissionsMenuManager.refillEnergy = false;
        }
        else if (gameObject.name == "okBtn")
        {
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
            SingeltonBase<GameManager>.Instance.SetCurrentGameState(SingeltonBase<GameManager>.Instance.GetPreviousGameState());
            Destroy(GameObject.FindGameObjectWithTag("RefillEnergy"));
             // The popup is already closed and the previous state restored before the charge, so a
             // failed payment just closes it.
             if (SingeltonBase<GameManager>.Instance.SubtarctSkulls(skullsCost))
            {
                SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.REFILLENERGY);
                       UserPrefs.userEnergy = 100;
                    UserPrefs.energyRefillCount += 1;
                    // Energy was set to 100 just above, so this stores 0.
                    UserPrefs.timeToRefill = (100 - UserPrefs.userEnergy) * 120;
                   
                    UserPrefs.Save();

                    // This runs after the previous state is restored, so it proceeds only when the
                    // popup came from the missions screen for a pending mission. That mission's
                    // energy is then taken and the next menu opens.
                    if (MissionsMenuManager.refillEnergy && SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.MISSIONSSCREEN)
                    {
                        if (SingeltonBase<GameManager>.Instance.SubtractEnergy(MissionManager.mission[UserPrefs.currentMissionNo - 1].energyToConsume))
                        {
                            MissionManager.ResetCurrentMissionStats();
                            SingeltonBase<MenuManager>.Instance.SwitchNextMenu();
                            MissionsMenuManager.refillEnergy = false;
                        }
                    }
            }
        }
        }
    }
}
