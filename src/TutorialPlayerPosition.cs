/*
 * On start, moves the ActivePlayer to the PlayerPosition marker and copies the marker's yaw and
 * pitch into the controller's aim angles.
 */
using UnityEngine;

public class TutorialPlayerPosition : MonoBehaviour {

	// Use this for initialization
	void Start () {
		GameObject player = GameObject.FindGameObjectWithTag("ActivePlayer");
		DemoFppCharaCS controller = player.GetComponent<DemoFppCharaCS>();
		Transform playerPosition= GameObject.FindGameObjectWithTag("PlayerPosition").transform;
		player.transform.position = playerPosition.position;
		controller.aimHorz = playerPosition.eulerAngles.y;
		controller.aimVert = playerPosition.eulerAngles.x;
	}
}
