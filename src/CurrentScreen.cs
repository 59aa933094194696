using UnityEngine;

public class CurrentScreen : MonoBehaviour
{
	//--------------------------------------------------------------------------
	//--------------------------------------------------------------------------
	private void Start()
	{
		

	}//void Start()
	
	//--------------------------------------------------------------------------
	//--------------------------------------------------------------------------
	private void Update()
	{
		
	}//void Update()
	
	//--------------------------------------------------------------------------
	//--------------------------------------------------------------------------
	public static void ActivateAll(bool activate,string Menu)
	{
		// Enables or disables every collider under the object with this tag, so input to that menu
		// is blocked or allowed. A missing tag gives a null menuRoot and the next line throws.
		GameObject menuRoot = GameObject.FindGameObjectWithTag(Menu);
		Collider[] colliders = menuRoot.GetComponentsInChildren<Collider>();
		
		foreach (Collider child in colliders) 
		{
			child.enabled = activate;
		}//foreach (Collider child in colliders)
	}//public static void ActivateAll(bool activate,string Menu)
}//public class CurrentScreen : MonoBehaviour
