/*
 * Dispatches HUD button events by the GameObject's name: the fire button hands press state to the
 * gun, the reload button makes the character crouch, and the action button calls
 * HudControl_.performAction. The fire button hides itself when auto-fire is on.
 */
using UnityEngine;

/// <summary>
/// Hud event listener.
/// </summary>
public class HudEventListener : MonoBehaviour {
	
	GunCS gunCS;
	
	
	// Use this for initialization
	void Start ()
	{
		if(gameObject.name == "fireBtn" && UserPrefs.isAutoFire )
		{
			gameObject.SetActive(false);
		}
	}	
	
	void OnClick()
	{
		if(gameObject.name == "reloadBtn") {
			DemoFppCharaCS m_fppChara = FindObjectOfType(typeof(DemoFppCharaCS)) as DemoFppCharaCS;
			
			if(m_fppChara) {
				m_fppChara.Crouch();
			}
		}
		else if(gameObject.name == "actionBtn")
		{
			HudControl_.Instance.performAction();
		}
	}
	
	
	void OnPress(bool isDown) 
	{
		if(gameObject.name == "fireBtn") {
			if(gunCS == null) {
				// Looked up on first press only, then cached for later presses.
				gunCS = FindObjectOfType(typeof(GunCS)) as GunCS;
			}
			
			
			// Receives true on press and false on release.
			gunCS.manualFire(isDown);
		}
		
	}
	
}
