/*
 * Plays a flashback scene once Initialize runs. FixedUpdate fades a full-screen overlay in, swaps
 * the main camera for storyCamera and shows the dialog, then fades out. After blackOutEndTime it
 * fades in again, and endCameraEffect hands control back. The isFirstInCamera, isFirstTime and
 * startBlackOut flags pick the phase, and alpha carries the overlay level between frames.
 */
using UnityEngine;

public class StoryTellingCameraController : MonoBehaviour {
	
	public GameObject storyCamera;
	public string discription;
	public AudioClip sound;
	private float speed = 0.15f;
	public bool isTriggerd = false;
	private bool isFirstTime = true;
	private Camera mainCamera;
	public float cullingDistance = 18f;
	private GameObject arrow3d;
	private DemoFppGameCS demoFppGameCS;
	private GUITexture guiTexture;
	public float blackOutEndTime = 5f;
	
	private bool isBlackoutEnabled = false;
	public Camera camera;
	private GameObject rotatingCamera;
	private float alpha = 0f;
	private bool isFirstInCamera = true;
	private bool startBlackOut = false;
	public bool isTimerTextRequired = false;
	void Start()
	{
		guiTexture = GameObject.Find("BlackOutSpriteStoryMode").GetComponent<GUITexture>();
		storyCamera.SetActive (false);
	}
	
	private void setBlackOut()
	{
		startBlackOut = true;
		isFirstTime = false;
	}
	
	/// <summary>
	/// Arms FixedUpdate and schedules the second fade. Any of the main camera, arrow or player
	/// controller may be missing, and endCameraEffect later restores the ones that were cached
	/// here.
	/// </summary>
	public void Initialize()
	{
		if( null != sound && UserPrefs.isSoundEnabled)
		{
			GetComponent<AudioSource>().clip = sound;
			GetComponent<AudioSource>().Play();
		}
		isBlackoutEnabled = true;
		Invoke ("setBlackOut", blackOutEndTime);
		
		mainCamera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
		arrow3d = GameObject.FindWithTag("Arrow3D");
		if(arrow3d)
		{
			arrow3d.SetActive(false);
		}
		demoFppGameCS = FindObjectOfType(typeof(DemoFppGameCS)) as DemoFppGameCS;
		if(demoFppGameCS)
		{
			demoFppGameCS.getTouchController().ReleaseTouches();
			demoFppGameCS.setIdleSound();
			demoFppGameCS.enabled = false;
		}
		ModeController.isStoryModeActive = true;
	}
	
	private void activeSoryCamera()
	{

	}
	
	void FixedUpdate () {
		if(!isBlackoutEnabled)
		{
			return;
		}
		
		guiTexture.color = new Color(0f,0f,0.5f,alpha);
		
		if( true == startBlackOut)
		{
			alpha += speed * Time.deltaTime;
		}
		
		// During the opening fade isFirstTime is still true, so reaching 0.7 there does not end
		// the scene. Only the fade started by setBlackOut does: at 0.15 per second it takes about
		// 3.3 s to go from 0 to 0.5.
		if( alpha >= 0.5f && false == isFirstTime)
		{
			endCameraEffect(true);
		}
		if(false == startBlackOut && !isFirstTime && alpha>0f)
		{
			alpha -= speed*Time.deltaTime;
			
			if(alpha <= 0f)
			{
				gameObject.SetActive(false);
			}
		}		
		if(isFirstTime && !isFirstInCamera && alpha>0f)
		{
			alpha -= speed * Time.deltaTime * 4;
			
			if(alpha <= 0f)
			{
				alpha = 0;
				isFirstTime =false;
			}
		}
		if(isFirstInCamera)
		{
			// At 0.6 per second the overlay passes 0.7 after about 1.2 s, and the story camera
			// takes over then. The fade-out after that also runs at 0.6 per second.
			alpha += speed*Time.deltaTime*4;
			
			if( alpha > 0.7f)
			{
				isFirstInCamera = false;
				storyCamera.SetActive (true);
				displayDialog();
				if(mainCamera)
				{
					mainCamera.enabled = false;
				}
			}
		}
	}
	public void endCameraEffect(bool isDestroyDilaog)
	{
		if(mainCamera)
		{
			mainCamera.enabled = true;
		}
		if(arrow3d)
		{
			arrow3d.SetActive(true);
		}
		if(demoFppGameCS)
		{
			demoFppGameCS.enabled = true;
			demoFppGameCS.getTouchController().EnableController();
		}
		startBlackOut = false;
		storyCamera.SetActive(false);
		isFirstInCamera = false;
		isFirstTime = false;
		try
		{
			if(isDestroyDilaog)
			{
				Destroy(GameObject.FindGameObjectWithTag("TutorialDialog"));
			}
		}
		catch(System.Exception){
		}
		
		if(GetComponent<AudioSource>() != null)
		{
			if(GetComponent<AudioSource>().isPlaying)
			{
				GetComponent<AudioSource>().Stop();
			}
		}
		if(isTimerTextRequired)
		{
			MenuManager.Instance.showHideFlashBackTimer(false);
		}
		ModeController.isStoryModeActive =false;
		// With true, FixedUpdate fades the overlay out and deactivates the object at zero. With
		// false, everything is hidden at once.
		if(!isDestroyDilaog)
		{
			gameObject.SetActive(false);
			guiTexture.color = new Color(0f,0f,0.5f,0f);
		}
	}
	
	
	private void displayDialog()
	{
		// The text goes to the dialog through the static TutorialControl.textToShow before the
		// prefab is instantiated. An empty description shows no dialog.
		if(false == discription.Equals(string.Empty))
		{
			TutorialControl.textToShow = discription;
			Instantiate(Resources.Load("Menus_/TutorialDialog"));
		}
		if(isTimerTextRequired)
		{
			Invoke("showTimerText",1f);
		}
	}
	
	private void showTimerText()
	{
		MenuManager.Instance.showHideFlashBackTimer(true);
	}
	
	private void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.CompareTag("ActivePlayer")) 
		{
			if (!isTriggerd)
			{
				isTriggerd = true;
			}
		}
	}
	
	public void ShowFlashBack()
	{
		Debug.Log(" ShowFlashBack Active Story Camera ........." + isTriggerd);
		// Only the first call schedules Initialize, 2 s later. Once a player entering the trigger
		// has set isTriggerd, later calls do nothing.
		if (!isTriggerd)
		{
			isTriggerd = true;
			Invoke("Initialize",2f);
		}
	}
}
