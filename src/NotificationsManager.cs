using UnityEngine;

public class NotificationsManager : MonoBehaviour {

    // Use this for initialization
    void Start()
    {
     
    }
	
	// Update is called once per frame
	void FixedUpdate () {
	
	}

    /// <summary>
    /// Unity passes true when the app pauses and false on resume.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
    }
}
