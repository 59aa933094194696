using UnityEngine;

public class Flags : MonoBehaviour
{
	public MissionControler.ActionPose pose;
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

	/// <summary>
	/// Returns the inspector-set pose unchanged; the field is also public.
	/// </summary>
	public MissionControler.ActionPose getPose(){
		return pose;
	}
}
