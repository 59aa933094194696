/*
 * Drives an on/off button pair for one setting, which is chosen by the parent object's name:
 * SoundsToggle, FireToggle or MusicToggle. On Start it applies the saved music and sound states to
 * GameManager and shows the button that matches the saved value. A click hides the clicked button,
 * shows its partner, flips the matching UserPrefs flag, saves, and applies music and sound again.
 */
using UnityEngine;

public class ToggleButtons : MonoBehaviour {
	public GameObject offBtn;
	public GameObject onBtn;
	// Use this for initialization
	void Start () {
		SetSound();
		if (gameObject.transform.parent.name == "SoundsToggle")
		{
			GAManager.Instance.LogDesignEvent("Settings:Sound"); 
			if(UserPrefs.isSoundEnabled)
			{
				onBtn.SetActive(true);
				offBtn.SetActive(false);
			}
			else
			{
				onBtn.SetActive(false);
				offBtn.SetActive(true);
			}
		}
		else if (gameObject.transform.parent.name == "FireToggle")
		{
			if(UserPrefs.isAutoFire)
			{
				onBtn.SetActive(true);
				offBtn.SetActive(false);
			}
			else
			{
				onBtn.SetActive(false);
				offBtn.SetActive(true);
			}
		}
		else if (gameObject.transform.parent.name == "MusicToggle")
		{
			GAManager.Instance.LogDesignEvent("Settings:Music"); 
			if(UserPrefs.isMusicEnabled)
			{
				onBtn.SetActive(true);
				offBtn.SetActive(false);
			}
			else
			{
				onBtn.SetActive(false);
				offBtn.SetActive(true);
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnClick()
	{
		// The clicked button is identified by comparing its own name with the two assigned
		// buttons, so the on and off objects need different names.
		if (gameObject.name == onBtn.name)
		{
			gameObject.SetActive(false);
			offBtn.SetActive(true);
		}
		else if (gameObject.name == offBtn.name)
		{
			gameObject.SetActive(false);
			onBtn.SetActive(true);
		}

		if (gameObject.transform.parent.name == "SoundsToggle")
		{
			UserPrefs.isSoundEnabled = !UserPrefs.isSoundEnabled;
		}
		else if (gameObject.transform.parent.name == "FireToggle")
		{
			UserPrefs.isAutoFire = !UserPrefs.isAutoFire;
		}
		else if (gameObject.transform.parent.name == "MusicToggle")
		{
			UserPrefs.isMusicEnabled = !UserPrefs.isMusicEnabled;
		}
		UserPrefs.Save();
		SetSound();
	}
	/// <summary>
	/// Music and sound are muted or unmuted separately, and when music is on, the button-click
	/// sound state is also requested twice.
	/// </summary>
	void SetSound()
	{
		if(UserPrefs.isMusicEnabled)
		{
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.UNMUTEMUSIC);
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
		}
		else if(!UserPrefs.isMusicEnabled)
		{
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.MUTEMUSIC);
		}
		if(UserPrefs.isSoundEnabled)
		{
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.UNMUTESOUND);
		}
		else if(!UserPrefs.isSoundEnabled)
		{
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.MUTESOUND);
		}
	}
}
