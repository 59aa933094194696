/*
 * Holds the enumeration of button identifiers that click handlers switch on; Start and Update are
 * empty.
 */
using UnityEngine;

public class ButtonNames : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Each member names one UI button action, passed with the clicked object to a manager's
	/// onClickFunction, as in GunShopMenuManager.
	/// </summary>
	public enum ButtonName{
		HOME,
		ADDCASH,
		MOVEBACKWARD,
		MOVEFORWARD,
		PLAY,
		STORE,
		BUYGUN,
		MISSIONS,
		FACEBOOK,
		MOREGAMES,
		TWITTER,
		ACHIEVEMENT,
		LEADERBOARD,
		SETTINGS,
		BANK,
		BACK,
		EQUIP,
		BUYHEALTHKIT,
		BUYSHIELD,
		DEALS,
		BUYCASH,
		CANCEL,
		OK,
		RETRY,
		NEXT,
		PAUSE,
		HEALTHKIT,
		RELOAD,
	    ACTION,
		SKIP,
		FIRE,
		TAP,
		ABORT,
		RESUME,
		CROUCH,
		GET,
		FREECASH,
		BUYPACKAGE,
		RATEUS,
		RADIUS_UP,
		RADIUS_DOWN,
		E_FOLLOW_UP,
		E_FOLLOW_DOWN,
		SELECT,
		LEVEL,
		BUY_ALL_EPISODES,
		RESTORE,
		BINOCOLAR,
		PREV,
		INAPP,
	}
}
