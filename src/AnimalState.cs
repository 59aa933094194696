/*
 * Base for animal behaviour components; getRandomNumber floors Range(1, maxValue+1), e.g. maxValue
 * 3 mostly gives 1 to 3.
 */
using UnityEngine;
using CharacterAnimationController;
public abstract class AnimalState : MonoBehaviour {
	public abstract void execute(GameObject animal);

	public int getRandomNumber(float maxValue){
		return (int)Mathf.Floor(Random.Range(1f,maxValue + 1f));
	}
}
