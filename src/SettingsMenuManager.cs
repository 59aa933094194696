/*
 * Settings dialog whose OK button returns GameManager to its previous state. Start registers the
 * object with MenuManager so that clicks reach onClickFunction.
 */
using UnityEngine;

public class SettingsMenuManager : IMenuManager 
{

    void Start()
    {
        sendReferenceToMenuManager();
    }

    void Update()
    {

    }

    private void sendReferenceToMenuManager()
    {
        SingeltonBase<MenuManager>.Instance.register(MenuManagerEnums.MenuManager.SettingsMenuManager, gameObject);
    }

    public override void onClickFunction(ButtonNames.ButtonName btnName, GameObject btn)
    {
        switch (btnName)
        {
            case ButtonNames.ButtonName.OK:

                SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, SingeltonBase<GameManager>.Instance.GetPreviousGameState());
                break;
        }
    }


}
