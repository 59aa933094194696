/*
 * Launches a subset of bullet sprites across the screen in an endless loop. Start records each
 * sprite's local position. Once a second, the coroutine relaunches a random number of them from
 * their recorded x, each at a random height.
 */
using UnityEngine;
using System.Collections;

public class BulletAnimation : MonoBehaviour {

    public UISprite[] bullets;
    private float time;
    private Vector3[] orginalPositons;
    private int waitFactor;
	// Use this for initialization
	void Start () {
        time = Time.time - 2;
        orginalPositons = new Vector3[bullets.Length];
        for(int i =0 ; i< bullets.Length ;i++){
            orginalPositons[i] = bullets[i].transform.localPosition;
        }
       StartCoroutine(AnimateBullet());
       
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    IEnumerator AnimateBullet(){
        while(true){
        yield return new WaitForSeconds(1);
        // Integer Random.Range excludes its upper bound, so with 20 bullets this picks 12 to 19.
        int launchCount = Random.Range(12, bullets.Length);
        for (int i = 0; i < launchCount; i++)
        {

            bullets[i].transform.localPosition = orginalPositons[i];
            bullets[i].transform.localPosition = new Vector3(bullets[i].transform.localPosition.x,
             Random.Range(-300, 300), bullets[i].transform.localPosition.z);
            iTween.MoveTo(bullets[i].gameObject, iTween.Hash("x", 3f, "time", 12f));
            yield return new WaitForSeconds(0.9f);
        }
        }
    }
}
