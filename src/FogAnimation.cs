/*
 * Moves the object along a straight path built in Start, beginning waitForStart seconds later.
 * Update advances it for totalPoints * frameRate frames, then snaps it back to its start and runs
 * the path again. When isDummy is set, it is destroyed at that point instead.
 */
using UnityEngine;

public class FogAnimation : MonoBehaviour {
   

    public int totalPoints;
    public float jump;
    public int frameRate;
    public float waitForStart;
    public bool isDummy = false;
    private Vector3[] path;
    private float currentPathPercent ;
    private float distance;
    private float percentsPerSecond = 0.2f;
    private int count;
    private Vector3 initialPosition;
    private float time;
	// Use this for initialization
	void Start () {
       
        time = Time.time;
		initialPosition = gameObject.transform.position;
	
		distance = jump;
		path = new Vector3[totalPoints];
		for (int i = 0; i < totalPoints; i++) {
			// Points step along x by jump, with y kept and z zeroed: a start x of 0, a jump of 2
			// and three points give x 2, 4 and 6.
			path[i] = new Vector3(transform.position.x + distance,gameObject.transform.position.y , 0f);
			distance += jump;
		}
	}
	// Update is called once per frame
	void Update () {
        if(Time.time > time + waitForStart){
        
            if (count < totalPoints * frameRate)
            {
                AnimateFog();
            }
            else
            {
                gameObject.transform.position = initialPosition;
                count = 0;
                currentPathPercent = 0;
                if (isDummy)
                {
                    Destroy(gameObject);

                }
            }
            count++;
        }
        

	}

    void AnimateFog()
    {
        // Adds 0.2 of the path per second, scaled by frame time.
        currentPathPercent += percentsPerSecond * Time.deltaTime;
        iTween.PutOnPath(gameObject, path, currentPathPercent);
    }
}
