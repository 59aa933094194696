/*
 * Hides its own renderer on Awake and, unless flagged for diversion, registers its GameObject with
 * the MiniMission found in its parents, as an invisible position or a visible destination by type.
 */
using UnityEngine;

public class EnemyDestination : MonoBehaviour
{
    public bool isItForDivertion;
	public enum DestinationType{INVISIBLE,VISIBLE_DESTINATION};
	public GameObject divertDestination;
	public Transform hitDestination;
	public DestinationType destinationType;

	void Awake(){
		if(GetComponent<Renderer>()){
			GetComponent<Renderer>().enabled = false;
		}
	    if (isItForDivertion)
	    {
	        return;
	    }
	    if (destinationType == DestinationType.INVISIBLE)
	    {
	        gameObject.GetComponentInParent<MiniMission>().addInVisiblePos(gameObject);
	    }
	    else
	    {
	        gameObject.GetComponentInParent<MiniMission>().addDestinationPOs(gameObject);
	    }
	}
}
