using UnityEngine;

/// <summary>
/// Attaching this script to a camera will make it follow the specified target, shrinking its viewport rectangle at the same time, if necessary.
/// The idea is that if the player is close to the edge of the screen, the viewport rectangle gets smaller, and the map shrinks to accomodate the edges.
/// The player is no longer in the center of the screen, but this makes it possible to see a greater distance along the edges of the screen.
/// </summary>

[ExecuteInEditMode]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
[RequireComponent(typeof(Camera))]
public class UIViewport : MonoBehaviour
{
	/// <summary>
	/// Camera whose rectangle gets modified.
	/// </summary>

	public Camera sourceCamera;
	
	/// <summary>
	/// Top-left corner of the allowed screen rectangle.
	/// </summary>

	public Transform topLeft;

	/// <summary>
	/// Bottom-right corner of the allowed screen rectangle.
	/// </summary>

	public Transform bottomRight;

	/// <summary>
	/// The ratio of this object's height to make the background occupy when the viewport is cut off.
	/// </summary>
	
	public float fullSize = 1f;
	
	Camera mCam;

	/// <summary>
	/// Cache the camera.
	/// </summary>

	void Start()
	{
		mCam = GetComponent<Camera>();
		// Corners are projected through this camera, while mCam is the camera whose rectangle
		// changes.
		if (sourceCamera == null) sourceCamera = Camera.main;
	}

	/// <summary>
	/// Update the camera's rectangle and the pixel size of its background.
	/// </summary>

	void LateUpdate ()
	{
		// If either corner is missing, the rectangle and size keep their last values.
		if (topLeft != null && bottomRight != null)
		{
			Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);

			// Values are normalized and anchored at the bottom-left, so y comes from the
			// bottom-right corner. Example: tl (100,500) and br (700,200) on an 800x600 screen
			// give x 0.125, y 0.333, w 0.75, h 0.5.
			Rect rect = new Rect(tl.x / Screen.width, br.y / Screen.height,
				(br.x - tl.x) / Screen.width, (tl.y - br.y) / Screen.height);

			// Orthographic size tracks the visible height fraction, so h 0.5 with fullSize 1 gives
			// size 0.5.
			float h = fullSize * rect.height;

			if (rect != mCam.rect) mCam.rect = rect;
			if (mCam.orthographicSize != h) mCam.orthographicSize = h;
		}
	}
}
