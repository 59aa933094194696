using UnityEngine;

/*
***Disables touch while this control is pressed as touch effects the character movement***
 */
public class DisableTouch2 : MonoBehaviour {

    private TouchController touchController;

    void Start () {
        // Start needs an object named "3rdPerson" with DemoFppGameCS, or this lookup throws.
        touchController = GameObject.Find("3rdPerson").GetComponent<DemoFppGameCS>().getTouchController();
        //if this game object is a label clear its text
        if(gameObject.GetComponent<UILabel>())
            gameObject.GetComponent<UILabel>().text = string.Empty ;
        
	}

    /// <summary>
    /// Pressing disables the touch controller and releasing enables it again, so character movement
    /// resumes once the control is let go.
    /// </summary>
    private void OnPress(bool isPressed)
    {
        if (isPressed)
            touchController.DisableController();
        else touchController.EnableController();
    }

}
