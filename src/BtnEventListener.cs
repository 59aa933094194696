using UnityEngine;

public class BtnEventListener : MonoBehaviour {

	public IMenuManager manager;
	public ButtonNames.ButtonName name;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		 
	}
	
	/// <summary>
	/// NGUI sends OnClick to the object; it is forwarded to the assigned manager.
	/// </summary>
	void OnClick() {  
		Notify();
	}

	public void Notify() {
		// A listener without a manager throws here.
		manager.onClickFunction(name, gameObject);
	}
}
