using UnityEngine;

// Control Freak's first-person demo character as this game changed it, on the player. While the
// game script is enabled it turns aimHorz/aimVert by the touch controller's look drag (in cm,
// horzAimSpeed/vertAimSpeed degrees per cm, scaled by the aim-sensitivity setting) and walks with
// its stick, unless the tutorial or the objective camera blocks that. The body turns around, the
// cameraPivot (the eyes) tilts; Crouch lowers and raises the eyes.
[AddComponentMenu("ControlFreak-Demos-CS/DemoFppCharaCS")]
public class DemoFppCharaCS : MonoBehaviour
{
	public float horzAimSpeed = 20f;
	public float vertAimSpeed = 15f;
	public float aimHorz;
	public float aimVert;
	public float minAimVert = -60f;
	public float maxAimVert = 60f;
	public float walkSpeed = 3f;
	public float crouchDepth = 0.8f;
	public Transform cameraPivot;
	public bool isCrouching;
	public bool isWalking;
	DemoFppGameCS game;

	void Awake()
	{
		aimHorz = transform.eulerAngles.y;
		aimVert = cameraPivot ? cameraPivot.localEulerAngles.x : 0f;
	}

	void Update()
	{
		if (!game) game = FindObjectOfType(typeof(DemoFppGameCS)) as DemoFppGameCS;
		isWalking = false;
		if (game && game.isActiveAndEnabled)
		{
			TouchController touch = game.getTouchController();
			tutorial.TutorialController tutor = tutorial.TutorialController.Instance;
			bool tutorOn = tutor && tutor.gameObject.activeInHierarchy;
			Vector3 look = touch.TakeLookDelta();
			if (!(tutorOn && tutor.blockRotation))
			{
				float sensitivity = (UserPrefs.aimSensitivity + 5) / 10f;
				aimHorz += look.x * horzAimSpeed * sensitivity;
				aimVert -= look.y * vertAimSpeed * sensitivity;
			}
			Vector3 stick = touch.GetStick();
			if (stick.sqrMagnitude > 0.01f && !UserPrefs.isPlayerMovementDisabled && !(tutorOn && tutor.blockMovement))
			{
				float speed = walkSpeed * (isCrouching ? 0.5f : 1f) * Time.deltaTime;
				transform.position += Quaternion.Euler(0f, aimHorz, 0f) * new Vector3(stick.x, 0f, stick.y) * speed;
				isWalking = true;
			}
		}
		aimHorz = Mathf.Repeat(aimHorz, 360f);
		if (aimVert > 180f) aimVert -= 360f;
		aimVert = Mathf.Clamp(aimVert, minAimVert, maxAimVert);
		if (cameraPivot)
		{
			transform.rotation = Quaternion.Euler(0f, aimHorz, 0f);
			cameraPivot.localRotation = Quaternion.Euler(aimVert, 0f, 0f);
		}
		else
		{
			transform.rotation = Quaternion.Euler(aimVert, aimHorz, 0f);
		}
	}

	public void Crouch()
	{
		isCrouching = !isCrouching;
		Transform eyes = cameraPivot ? cameraPivot : transform;
		eyes.localPosition += Vector3.up * (isCrouching ? -crouchDepth : crouchDepth);
	}
}
