/*
 * Shows an inventory notice with a single OK button that returns GameManager to its previous
 * state. Start registers the object with MenuManager so that clicks are routed here.
 */
using UnityEngine;

public class QueryInventroyMenuManager : IMenuManager {

    void Start()
    {
        sendReferenceToMenuManager();
    }

    void Update()
    {

    }

    private void sendReferenceToMenuManager()
    {
        SingeltonBase<MenuManager>.Instance.register(MenuManagerEnums.MenuManager.QueryInventroyMenuManager, gameObject);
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
