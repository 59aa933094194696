using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds a list of animal names and has no behaviour of its own.
/// </summary>
public class LevelsTarget : MonoBehaviour {

	public List<AnimalEnums.Name> randomAnimalList;

	// Use this for initialization
	void Start () {
	
	}
}
