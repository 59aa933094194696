/*
 * Runs a chain of linear iTween steps, each started from the previous step's onComplete. The
 * object moves to finalPostion's local position, rotates to its local rotation, rotates to
 * stopPostion's local rotation, then moves to its local position.
 */
using UnityEngine;

public class TransportGameObject : MonoBehaviour {
    public GameObject finalPostion;
    public GameObject stopPostion;
	// Use this for initialization
	void Start () {
        // The onComplete values are method names called on this object, so renaming those methods
        // breaks the chain.
        iTween.MoveTo(gameObject, iTween.Hash("position", finalPostion.transform.localPosition, "isLocal", true, "time", GetTimeOnDistance(0.02f),"onComplete","RotateWithItween","onCompleteTarget",gameObject,"easeType",iTween.EaseType.linear));
        
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void RotateWithItween()
    {
      iTween.RotateTo(gameObject, iTween.Hash("rotation", finalPostion.transform.localRotation,"isLocal",true, "time", GetTimeOnDistance(0.015f), "easeType", iTween.EaseType.linear,"onComplete","MoveToStopRotaion","onCompleteTarget",gameObject));
 
    }

    void MoveToStopRotaion()
    {
       iTween.RotateTo(gameObject, iTween.Hash("rotation", stopPostion.transform.localRotation, "isLocal", true, "time", GetTimeOnDistance(0.01f), "easeType", iTween.EaseType.linear, "onComplete", "MoveToStopPosition", "onCompleteTarget", gameObject));
    }

    void MoveToStopPosition()
    {
        iTween.MoveTo(gameObject, iTween.Hash("position", stopPostion.transform.localPosition, "isLocal", true, "time", GetTimeOnDistance(0.1f), "easeType", iTween.EaseType.linear));
    }

    /// <summary>
    /// Durations scale with fields read from LastBulletAnimation: with journeyLength 10 and speed
    /// 5, the first move's factor of 0.02 gives 1 second.
    /// </summary>
    private float GetTimeOnDistance(float distance)
    {
        return (distance * LastBulletAnimation.journeyLength) * LastBulletAnimation.speed;
    }
}
