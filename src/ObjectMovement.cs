/*
 * Slides its object along local x at 2 units per second and destroys it 5 seconds after Start.
 */
using UnityEngine;

public class ObjectMovement : MonoBehaviour {
    private float speed = 2f;

    // Use this for initialization
    void Start () {
        
        Destroy(this.gameObject, 5f);
    }
    
    void FixedUpdate () {
        transform.Translate(new Vector3 (speed * Time.deltaTime, 0, 0));
    }
}
