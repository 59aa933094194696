/*
 * Animal state that sends the animal's NavMesh agent walking toward its controller's Destination
 * at speed 1 and plays a random walk animation.
 */
using UnityEngine;

public class Walk : AnimalState {

    GameObject animal;
    AnimalController animalController;
    private const int MAX_RANDOM_WALK = 4;


    void Start()
    {
    	animal = gameObject;
		animalController = animal.GetComponent<AnimalController>();
    }

    // Update is called once per frame
    void Update()
    {
    
    }
    public override void execute(GameObject animal)
    {
        // Fetched again from the passed animal, so animate below acts on that animal's controller.
        animalController = animal.GetComponent<AnimalController>();
        // The agent is enabled first, because ResetPath and SetDestination need an active agent.
        animalController.Agent.enabled = true;
        animalController.Agent.ResetPath();
        if(animalController.Agent.enabled)
            animalController.Agent.SetDestination(animalController.Destination.transform.position);

        animalController.Agent.speed = 1;

        animate(animalController.AnimController);
    }
    private void animate(CharacterAnimationController.ICharacterAnimationController AnimController)
    {
        // Picks one of MAX_RANDOM_WALK walk variants before switching the controller to its WALK
        // animation.
        AnimController.setRandomNumber(getRandomNumber(MAX_RANDOM_WALK));
    	animalController.animate(AnimalEnums.States.WALK);
    }
}
