/*
 * Defines a component whose Start and Update methods are empty.
 */
using UnityEngine;
using AnimationController;
public class ExplosiveDrumController : MonoBehaviour
{

    void Start()
    {

    }

    void Update()
    {

    }


}
