/*
 * Handles the episode-unlocked dialog. It registers itself with MenuManager on start, and its OK
 * button asks MenuManager for the episode unlock animation and then returns to whatever game state
 * came before the dialog.
 */
using UnityEngine;

public class EpisodeUnlockMenumanager : IMenuManager {

	// Use this for initialization
	void Start () {
        sendReferenceToMenuManager();
	}
	
	// Update is called once per frame
	void Update () {
	
	}


    void sendReferenceToMenuManager()
    {
        SingeltonBase<MenuManager>.Instance.register(MenuManagerEnums.MenuManager.EpisodeUnlockMenuManager, gameObject);
    }


    public override void onClickFunction(ButtonNames.ButtonName btnName, GameObject btn)
    {
        switch (btnName)
        {
            case ButtonNames.ButtonName.OK:
                SingeltonBase<MenuManager>.Instance.ShowEpisodeUnlockAnim();
                SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, SingeltonBase<GameManager>.Instance.GetPreviousGameState());
                break;
        }
    }
}
