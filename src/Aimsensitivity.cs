/*
 * Shows and adjusts horzAimSpeed on the main player's DemoFppCharaCS, found through the scene's
 * ModeController; objects named btn_up and btn_down step it by one, with no bound, and refresh the
 * label.
 */
using UnityEngine;

public class Aimsensitivity : MonoBehaviour 
{
	public UILabel labl;
	// Use this for initialization
	void Start()
	{
		var controller = FindObjectOfType(typeof(ModeController)) as ModeController;
		// With no ModeController in the scene, the label keeps its existing text.
		if(controller)
		{

			var chara = controller.getMainPlayer().GetComponent<DemoFppCharaCS>();
			labl.text =  "" + chara.horzAimSpeed;
		}
	}

	void OnClick()
	{
		Debug.Log("" + gameObject.name);
		// name is this GameObject's name, so one script serves both buttons.
		if(name.Equals("btn_up"))
		{	
			var controller = FindObjectOfType(typeof(ModeController)) as ModeController;
			if(controller)
			{
				
				var chara = controller.getMainPlayer().GetComponent<DemoFppCharaCS>();
				chara.horzAimSpeed++;
				labl.text =  "" + chara.horzAimSpeed;
			}
		}
		else if(name.Equals("btn_down"))
		{
			var controller = FindObjectOfType(typeof(ModeController)) as ModeController;
			if(controller)
			{
				
				var chara = controller.getMainPlayer().GetComponent<DemoFppCharaCS>();
				chara.horzAimSpeed--;
				labl.text =  "" + chara.horzAimSpeed;
			}
		}
	}
}
