/*
 * Handles the game-complete screen, whose only button, OK, plays the click sound and moves the
 * game to the missions screen.
 */
using UnityEngine;

public class GameCompleteMenuManager : IMenuManager {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void sendReferenceToMenuManager()
    {
        SingeltonBase<MenuManager>.Instance.register(MenuManagerEnums.MenuManager.GameCompleteMenuManager, gameObject);
    }

    public override void onClickFunction(ButtonNames.ButtonName btnName, GameObject btn)
    {
        switch (btnName)
        {
            case ButtonNames.ButtonName.OK:
                SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.MISSIONSSCREEN);
                break;
        }
    }
}
