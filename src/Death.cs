using UnityEngine;

/// <summary>
/// Stops navigation and plays the dead animation once.
/// </summary>
public class Death : AnimalState {
		// Use this for initialization
		void Start () {
		
		}
	
		// Update is called once per frame
		void Update () {
		
		}

		public override void execute(GameObject animal){
	        AnimalController animalController=animal.GetComponent<AnimalController>();
	        animalController.Agent.enabled=false;
	        animalController.animate(AnimalEnums.States.DEAD);
	    }
}
