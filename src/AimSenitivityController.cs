/*
 * Keeps UserPrefs.aimSensitivity in step with a slider holding a tenth of it, and with AddSprite
 * and SubtractSprite objects that step it by 2 and clamp it to 0–10.
 */
using UnityEngine;

public class AimSenitivityController : MonoBehaviour 
{
	public UISlider slider;
	public bool isSlider = false;
	/// <summary>
	/// Stays true until Start has set the slider, so the change callback that setting may raise
	/// doesn't write back.
	/// </summary>
	private bool isFirstTime = true;
	
	void Start()
	{
		Debug.Log("OnSliderChange ............... " + UserPrefs.aimSensitivity);
		if (!isSlider) return;
		slider.sliderValue = UserPrefs.aimSensitivity/10f;
		isFirstTime = false;
	}
	
	void OnSliderChange(float value)
	{
		if (!isSlider) return;
		if (!isFirstTime)
		{
			// The cast truncates, so a slider at 0.57 stores 5.
			UserPrefs.aimSensitivity = (int) (slider.sliderValue * 10);
			Debug.Log("OnSliderChange ............... " + UserPrefs.aimSensitivity);
			
		}
	}

	void OnClick()
	{
		if (gameObject.name == "AddSprite")
		{
			UserPrefs.aimSensitivity += 2;
			if (UserPrefs.aimSensitivity > 10) 
				UserPrefs.aimSensitivity = 10;
			slider.sliderValue = UserPrefs.aimSensitivity/10f;
		}
		else if (gameObject.name == "SubtractSprite")
		{
			UserPrefs.aimSensitivity -= 2;
			if (UserPrefs.aimSensitivity < 0) UserPrefs.aimSensitivity = 0;
			slider.sliderValue = UserPrefs.aimSensitivity/10f;
		}
	}
}
