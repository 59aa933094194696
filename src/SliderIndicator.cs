/*
 * Marks the current mission page by giving its dot in sliderIndicators the pressed sprite after
 * resetting the previous one; both numbers are 1-based indexes.
 */
using UnityEngine;

public class SliderIndicator : SingeltonBase<SliderIndicator> {
	public UISprite[] sliderIndicators;
	private string[] sliderSpriteNames = {"scroll-point-up","scroll-point-press"};
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {

	}
	public void Set (int previousMissionNo, int currentMissionNo)
	{
		sliderIndicators[previousMissionNo-1].spriteName = sliderSpriteNames[0];
		sliderIndicators[currentMissionNo-1].spriteName = sliderSpriteNames[1];
	}
}
