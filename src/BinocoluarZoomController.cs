/*
 * Sets UserPrefs.BinocolarZoomValue to the default minus sliderValue times 20, enables binocular
 * zoom, and starts the slider at 0.1, which gives the default minus 2.
 */
using UnityEngine;

public class BinocoluarZoomController : MonoBehaviour
{
	public UISlider slider;
	private bool isFirstTime = true;

	private float zoomLevel = 20f;
	
	void Awake()
	{
		UserPrefs.isBinocolarZoomEnabled = true;
		slider.sliderValue = 0.1f;
		UserPrefs.BinocolarZoomValue = UserPrefs.BinocolarDefaultZoomValue - (slider.sliderValue * zoomLevel);
		isFirstTime = false;
	}
	
	void OnSliderChange(float value)
	{
		if (!isFirstTime)
		{
			UserPrefs.BinocolarZoomValue = UserPrefs.BinocolarDefaultZoomValue - (slider.sliderValue * zoomLevel);
		}
	}
}
