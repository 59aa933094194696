/*
 * Holds candidate escape points. getRandomDestination picks one uniformly, since the int
 * Random.Range excludes its upper bound, or returns null for an empty list.
 */
using UnityEngine;

public class EscapeDestination : MonoBehaviour
{
	public GameObject[] DestinationList;
	public bool isFinalEscapeDestination;
	public int noOfFiresBeforeRelocating = 1;
    
    public GameObject getRandomDestination() 
    {
    	if(DestinationList.Length>0){
	    	int index = Random.Range(0, DestinationList.Length);
	        return DestinationList[index];
	    }
	    return null;
    }
}
