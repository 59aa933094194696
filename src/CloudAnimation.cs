using UnityEngine;

public class CloudAnimation : MonoBehaviour
{
	/// <summary>
	/// The starting x point for the hopping animations.
	/// </summary>
	public float startPointX;
	/// <summary>
	/// The total number of hops.
	/// </summary>
	public int totalPoints;
	/// <summary>
	/// The distance between each hop. (Jump height)
	/// </summary>
	public float jump;
	/// <summary>
	/// The frame rate of where the clouds should be spawning.
	/// </summary>
	public int frameRate;
	/// <summary>
	/// Check if the gameobject is a dummy or not. This is used if you intended to spawn new clouds every set frame rate. The sprite will be destroyed afterwards. 
	/// </summary>
	public bool isDummy;
	/// <summary>
	/// Path contaning the coordinates of where the cloud should be hopping to.
	/// </summary>
	private Vector3[] path;
	/// <summary>
	/// The percentage to fly per second.
	/// </summary>
	private float percentsPerSecond = 0.2f;
	/// <summary>
	/// The current position where the path Vector3 is at. 
	/// </summary>
	private float currentPathPercent;
	private float distance;

	private int count;
	private Vector3 initialPosition;
	// Use this for initialization
	void Start ()
	{
		initialPosition = this.gameObject.transform.position;
		distance = this.jump;

		path = new Vector3[this.totalPoints];
		for(int i = 0; i < this.totalPoints; ++i)
		{
			// Each point sits one more jump to the left, so with startPointX 0 and jump 10 the
			// path runs x = -10, -20, -30 at the cloud's starting height.
			path[i]  = new Vector3(this.startPointX - this.distance,this.gameObject.transform.position.y,0);
			this.distance += this.jump;
		}
	}

	void Update ()
	{
		// The cloud animates for totalPoints * frameRate frames; with 5 points at a frame rate of
		// 60 that is 300 frames before it restarts or is destroyed.
		if(count < this.totalPoints * this.frameRate) // This controls the rate of the cloud animation.
		{
			AnimateClouds();
		}
		else if(isDummy) // Checks if the gameobject is a dummy or not. Destroys if it is a dummy.
		{
			// This will be used if you want to spawn new clouds with a certain framerate.
			Destroy (gameObject);
		}
		else // Checks if its the main cloud. The sprite will go back to path[0] and restart the hopping animation.
		{
			// Snapping back to the spawn position, not path[0], restarts the loop from where the
			// cloud began.
			this.gameObject.transform.position = initialPosition;
			count = 0;
			currentPathPercent = 0;
		}
		count += 1;
	}
	/// <summary>
	/// Controls the animation hopping progress of the clouds.
	/// </summary>
	void AnimateClouds()
	{
	
		// Progress grows by 0.2 per second, so the whole path takes about 5 seconds whatever the
		// frame budget in the check above.
		this.currentPathPercent += percentsPerSecond * Time.deltaTime;
		iTween.PutOnPath(this.gameObject, this.path, this.currentPathPercent); 
	}
}
