// Stand-in for Control Freak 1.x's TouchController: one look zone and one move stick whose input the host feeds
// (Drag, SetStick) and a player script reads (TakeLookDelta, GetStick). DisableController drops and ignores input
// until EnableController; ReleaseTouches drops what is held.
using UnityEngine;

public class TouchController : MonoBehaviour
{
	bool controllerOn = true;
	float lookX, lookY, stickX, stickY;

	public void EnableController() { controllerOn = true; }

	public void DisableController()
	{
		controllerOn = false;
		ReleaseTouches();
	}

	public void ReleaseTouches()
	{
		lookX = lookY = stickX = stickY = 0f;
	}

	public void Drag(float dx, float dy)
	{
		if (!controllerOn) return;
		lookX += dx;
		lookY += dy;
	}

	public void SetStick(float x, float y)
	{
		if (!controllerOn) return;
		stickX = Mathf.Clamp(x, -1f, 1f);
		stickY = Mathf.Clamp(y, -1f, 1f);
	}

	// The drag gathered since the last call (x right, y up), then cleared.
	public Vector3 TakeLookDelta()
	{
		Vector3 d = new Vector3(lookX, lookY, 0f);
		lookX = lookY = 0f;
		return d;
	}

	public Vector3 GetStick() { return new Vector3(stickX, stickY, 0f); }
}
