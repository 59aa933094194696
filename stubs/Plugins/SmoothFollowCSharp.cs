// Stand-in for SmoothFollowCSharp (the C# port of Standard Assets' SmoothFollow): each LateUpdate the camera moves
// towards a point `distance` behind and `height` above its target, damped, and looks at the target.
using UnityEngine;

public class SmoothFollowCSharp : MonoBehaviour
{
	public Transform target;
	public float distance = 10f;
	public float height = 5f;
	public float heightDamping = 2f;
	public float rotationDamping = 3f;

	void LateUpdate()
	{
		if (target == null) return;
		float yaw = Mathf.LerpAngle(transform.eulerAngles.y, target.eulerAngles.y, rotationDamping * Time.deltaTime);
		float y = Mathf.Lerp(transform.position.y, target.position.y + height, heightDamping * Time.deltaTime);
		Vector3 pos = target.position - Quaternion.Euler(0f, yaw, 0f) * Vector3.forward * distance;
		transform.position = new Vector3(pos.x, y, pos.z);
		transform.LookAt(target);
	}
}
