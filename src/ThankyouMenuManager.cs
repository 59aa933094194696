/*
 * Thank-you dialog whose OK button chooses where to go next from GameManager's previous state.
 * GAMEPLAY leads to BUYPACKAGE. A state that MenuManager.isMajorScreen accepts is returned to
 * directly. Anything else goes to ENVIRONEMNTS. Start registers the object with MenuManager.
 */
using UnityEngine;

public class ThankyouMenuManager : IMenuManager 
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
        SingeltonBase<MenuManager>.Instance.register(MenuManagerEnums.MenuManager.ThankyouMenuManager, gameObject);
    }

    public override void onClickFunction(ButtonNames.ButtonName btnName, GameObject btn)
    {
        switch (btnName)
        {
            case ButtonNames.ButtonName.OK:

                // GAMEPLAY is checked first, so it always routes to BUYPACKAGE whatever
                // isMajorScreen would say about it.
                if (SingeltonBase<GameManager>.Instance.GetPreviousGameState() == GameManager.GameState.GAMEPLAY)
                {
                    SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.BUYPACKAGE);
                }
                else if (SingeltonBase<MenuManager>.Instance.isMajorScreen(SingeltonBase<GameManager>.Instance.GetPreviousGameState()))
                {
                    SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, SingeltonBase<GameManager>.Instance.GetPreviousGameState());
                }
                else
                {
                    SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.ENVIRONEMNTS);
                }

                break;
        }
    }
}
