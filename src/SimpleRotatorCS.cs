/*
 * Spins the object by adding rotSpeed degrees per second to an accumulated Euler angle, applied on
 * top of its starting local rotation.
 */
using UnityEngine;

[AddComponentMenu("ControlFreak-Demos-CS/SimpleRotatorCS")]

public class SimpleRotatorCS : MonoBehaviour {

	private Quaternion initialRot;
	private Vector3 curRot;

	public Vector3 rotSpeed = new Vector3(0, 90, 0);
	
	void Start()
	{
		initialRot 		= transform.localRotation;
		
	}
	
	void Update()
	{
		curRot 						+= rotSpeed*Time.deltaTime;
		transform.localRotation 	= Quaternion.Euler(curRot) * initialRot;
		

	}
}
