/*
 * Shows the player's total cash in a label and keeps it current by checking UserPrefs.totalCash
 * every frame, rewriting the text only when the value has changed.
 */
using UnityEngine;

public class AddCoinsButtonListner : MonoBehaviour 
{
	public 	UILabel cashLabel;
	public  UISprite background;
	int oldSkullValue;
	int oldCashValue;
	float time;
	bool isGlowing = false;
	float glowTime = 3;
	float glowDuration = -1;

	// Use this for initialization
	void Start () 
	{
		if(cashLabel == null)
		{
			// When no label was assigned in the Inspector, this falls back to a scene object named
			// cashLabel.
			cashLabel = GameObject.Find("cashLabel").GetComponent<UILabel>();
		}
		cashLabel.text = UserPrefs.totalCash.ToString ();
		oldSkullValue =UserPrefs.totalSkulls;
		oldCashValue = UserPrefs.totalCash;
		time = Time.time + 2;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if((oldCashValue!= UserPrefs.totalCash))
		{
			cashLabel.text= UserPrefs.totalCash.ToString();
			oldCashValue=UserPrefs.totalCash;
		}

	} 


}
