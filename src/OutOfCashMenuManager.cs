/*
 * Handles the out-of-cash dialog. After Start registers the object with MenuManager, CANCEL
 * returns GameManager to its previous state and OK opens the bank screen.
 */
using UnityEngine;

public class OutOfCashMenuManager : IMenuManager {

    #region UIVariables

    public static GameManager.GameState state;

    #endregion

    void Start()
    {
        sendReferenceToMenuManager();
    }

    void Update()
    {

    }

    private void sendReferenceToMenuManager()
    {
        SingeltonBase<MenuManager>.Instance.register(MenuManagerEnums.MenuManager.OutOfCashMenuManager, gameObject);
    }

    public override void onClickFunction(ButtonNames.ButtonName btnName, GameObject btn)
    {
        switch (btnName)
        {
            case ButtonNames.ButtonName.CANCEL:

                // Going back to the previous state closes the dialog without changing cash or any
                // other data.
                SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, SingeltonBase<GameManager>.Instance.GetPreviousGameState());
                break;

            case ButtonNames.ButtonName.OK:

                SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.BANKSCREEN);
                break;
        }
    }

}
