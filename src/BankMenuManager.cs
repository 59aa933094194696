using UnityEngine;

/// <summary>
/// Bank screen: cash packs (BUYCASH buttons named ...1 to ...4) and deals (DEALS buttons named ...1
/// to ...3) bought through the store; BACK returns to the screen the bank was opened from.
/// </summary>
public class BankMenuManager : IMenuManager
{
	void Start()
	{
		SingeltonBase<MenuManager>.Instance.register(MenuManagerEnums.MenuManager.BankMenuManager, gameObject);
	}

	public override void onClickFunction(ButtonNames.ButtonName btnName, GameObject btn)
	{
		GameManager gameManager = SingeltonBase<GameManager>.Instance;
		switch (btnName)
		{
			case ButtonNames.ButtonName.BUYCASH:
				gameManager.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
				gameManager.PurchasePackage(btn.name[btn.name.Length - 1] - '1');
				break;

			case ButtonNames.ButtonName.DEALS:
				gameManager.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
				gameManager.PurchasePackage(btn.name[btn.name.Length - 1] - '1' + 4);
				break;

			case ButtonNames.ButtonName.HOME:
				gameManager.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.MAINMENU);
				break;

			case ButtonNames.ButtonName.BACK:
			case ButtonNames.ButtonName.CANCEL:
				GameManager.GameState previous = gameManager.GetPreviousGameState();
				bool toPrevious = SingeltonBase<MenuManager>.Instance.isMajorScreen(previous) && previous != GameManager.GameState.BANKSCREEN;
				if (toPrevious) gameManager.ChangeToPreviousState();
				else gameManager.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.MAINMENU);
				break;
		}
	}
}
