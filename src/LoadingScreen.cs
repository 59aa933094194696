using UnityEngine;
using System.Collections;

public class LoadingScreen : MonoBehaviour {
    public GameObject hud;
    public float destroyDuration = 1;
	// Use this for initialization
	void Start () {
        // The HUD stays hidden until destroyDuration seconds pass, then shows as this screen
        // removes itself.
        hud.SetActive(false);
        StartCoroutine(DestoryLoadingScreen());
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    IEnumerator DestoryLoadingScreen()
    {
        yield return new WaitForSeconds(destroyDuration);
        hud.SetActive(true);
        Destroy(gameObject);
    }
}
