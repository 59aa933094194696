/*
 * Makes the main camera's Fisheye strength pulse. Start saves the configured strengths as limits
 * and zeroes them; then every 0.02 s each strength steps by 0.02 between zero and its limit.
 */
using UnityEngine;

public class FishEyeEffect : MonoBehaviour{
	private Fisheye fisheye;
	private float maxX, maxY;
	private float time;
	private float addingFactorX =  -0.02f;
	private float addingFactorY = -0.02f;
	void Start(){
		fisheye = GameObject.FindWithTag("MainCamera").GetComponent<Fisheye>();
		maxX = fisheye.strengthX;
		maxY = fisheye.strengthY;
		fisheye.strengthX = 0.0f;
		fisheye.strengthY = 0.0f;
		time = Time.time;
	}

	void FixedUpdate(){
		if(Time.time > time + 0.02f){
			fisheye.strengthX += addingFactorX;
			fisheye.strengthY += addingFactorY;
			// With a negative maxX such as -0.1, strength runs 0, -0.02 … -0.1, then climbs back
			// to 0 and turns again.
			if(fisheye.strengthX <= maxX){
				addingFactorX = 0.02f;
			}else if(fisheye.strengthX >= 0){
				addingFactorX = -0.02f;
			}
			if(fisheye.strengthY <= maxY){
				addingFactorY = 0.02f;
			}else if(fisheye.strengthY >= 0){
				addingFactorY = -0.02f;
			}
			time = Time.time;
		}
	}
}
