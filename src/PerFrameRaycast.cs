/*
 * Casts a ray forward from this transform each frame and keeps the latest hit for other code to
 * read.
 */
using UnityEngine;

public class PerFrameRaycast : MonoBehaviour {
    private RaycastHit hitInfo;
    Transform tr;

    void Awake() {
        tr = transform;
    }
    // Update is called once per frame
    void Update () {
        // The result is reset first, so a miss leaves a default hit with no collider.
        hitInfo = new RaycastHit();
        Physics.Raycast(tr.position, tr.forward, out hitInfo);
    }

    public RaycastHit GetHitInfo() {
        return hitInfo;
    }
}
