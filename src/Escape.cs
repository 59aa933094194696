using UnityEngine;

/// <summary>
/// Holds no behaviour; escape is handled by MoveAround.
/// </summary>
public class Escape : MonoBehaviour {
		// Use this for initialization
		void Start () {
		
		}
	
		// Update is called once per frame
		void Update () {
			
		}
}
