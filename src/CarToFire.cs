using UnityEngine;

// On a vehicle with a Rigidbody: a bomb going off within range sets it burning.
public class CarToFire : MonoBehaviour
{
	public GameObject fire;
	public bool isOnFire;

	public void PutCarOnFire()
	{
		isOnFire = true;
		if (fire) fire.SetActive(true);
	}
}
