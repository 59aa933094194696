/*
 * Drives a slider in one of two modes. Auto-fill restarts from zero on each enable, waits 0.5 s,
 * then climbs by fillSpeed per second, capped at 1. The other mode mirrors
 * UserPrefs.TriggerStatusValue and only updates while that value is above zero.
 */
using UnityEngine;

public class TriggerStatus : MonoBehaviour {
	
	public UISlider parkingSlider;
	public bool isAutoFill;
	public float fillSpeed;
	private float value=0;
	private bool enableAutoFillValue = false;
	
	void OnEnable () {
		enableAutoFillValue = false;
		value = 0;
		if(isAutoFill)
		{
			parkingSlider.sliderValue = value;
			Invoke("EnableAutofill",0.5f);
		}
		else
		{
			parkingSlider.sliderValue = UserPrefs.TriggerStatusValue;
		}
	}
	private void EnableAutofill()
	{
		enableAutoFillValue = true;
	}
	void Update () {
		if(isAutoFill)
		{
			if(enableAutoFillValue)
			{
				value += fillSpeed*Time.deltaTime;
				if(value >1)
				{
					value =1;
				}
				parkingSlider.sliderValue = value;
			}
		}
		else if(UserPrefs.TriggerStatusValue>0)
		{			
			parkingSlider.sliderValue = UserPrefs.TriggerStatusValue;
		}
	}
}
