using UnityEngine;

public class BulletShell : MonoBehaviour {

	public float speed;
	public GameObject bulletShell ;

	// Use this for initialization
	void Start () {
		speed = 130f;
	}
	
	// Update is called once per frame
	void Update () {
		 
	}

	public void Bullet (){
		// Spawns a shell at this position, rotated 90° about y, and gives it a single push along
		// this object's forward of size speed (130 from Start).
		Transform bullet = Instantiate(bulletShell.transform, transform.position, Quaternion.Euler(0,90,0));
		bullet.gameObject.GetComponent<Rigidbody>().AddForce(transform.forward * speed);
	}
}
