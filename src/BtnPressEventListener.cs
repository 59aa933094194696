using UnityEngine;

public class BtnPressEventListener : MonoBehaviour {

	public IMenuManager manager;
	public ButtonNames.ButtonName name;
	public GameManager.GameState state;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void Notify() {
		manager.onClickFunction(name, gameObject);
	}
	
	
	void OnPress(bool isDown)  {  
		// Fire mode follows the press state: down on press, up on release, and the manager is
		// notified both times.
		MenuManager.Instance.setAutoManualFire(isDown);
		Notify();
	}
}
