/*
 * Holds inspector references and counts for the menu; it has no behaviour.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour {
	public Transform[] positions;
	public GameObject [] selectorArr;

	
	private int numberOfPositions = 9 ;  
	public int levelNumbers = 10;
	
	
	public GameObject button;
	
	
	
}
