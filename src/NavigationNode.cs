/*
 * When the tagged active player enters this trigger, it passes its node and last-node flag to the
 * scene's NavigationController, unless that controller has already reached its last node.
 */
using UnityEngine;

public class NavigationNode : MonoBehaviour {

	public Transform node;
	public bool isLastNode = false;
	// Use this for initialization
	void Start () {
	
	}
	
	void OnTriggerEnter(Collider other) {
		if (other.gameObject.CompareTag("ActivePlayer")) {
			NavigationController controller = FindObjectOfType(typeof(NavigationController)) as NavigationController;
			if (controller && !controller.isLastNode) {
				controller.setCurrentCheckPoint(node,isLastNode);
			}
		}
	}
}
