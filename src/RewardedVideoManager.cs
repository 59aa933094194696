/*
 * Shows the rewarded cash amount, registers this panel's GameObject with MenuManager, and on
 * CANCEL plays the click sound and returns to the previous game state.
 */
using UnityEngine;
public class RewardedVideoManager : IMenuManager {

	public UILabel rewardedCashLabel;

	void Start()
	{
		rewardedCashLabel.text = Constants.rewardedCashAmount.ToString();
		sendReferenceToMenuManager();
	}
	
	private void sendReferenceToMenuManager()
	{
		MenuManager.Instance.register(MenuManagerEnums.MenuManager.RewardedVideoManager, gameObject);
	}
	
	// Update is called once per frame
	void Update() 
	{
	
	}

	
	public override void onClickFunction(ButtonNames.ButtonName btnName, GameObject btn)
	{
		switch (btnName)
		{			
		case ButtonNames.ButtonName.CANCEL:
			// Any other button name is ignored.
			GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.Instance.GetPreviousGameState());
			break;
		}
	}
}
