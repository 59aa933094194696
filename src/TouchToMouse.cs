/*
 * For each touch that began this frame, sends OnMouseDown to the object hit by a ray from the main
 * camera through that touch.
 */
using UnityEngine;

public class TouchToMouse : MonoBehaviour {

	public TouchToMouse(){
	}
	// Update is called once per frame
	void Update () {
		foreach(Touch t in Input.touches) {
			Ray r = Camera.main.ScreenPointToRay(t.position);
			RaycastHit hit;
			if (!Physics.Raycast(r, out hit)) continue;
			
			if (t.phase == TouchPhase.Began) hit.transform.gameObject.SendMessage("OnMouseDown");
		}
	}
}
