using UnityEngine;

namespace CharacterAnimationController
{
	// Animates a character through its Animator: one bool per looping animation (Idle, Walk, Run, Attack,
	// Firing, Drag, Death), the trigger "Hit" and the int "RandomNo" for the walk variant. AnimalController
	// and SoldierController make one for themselves.
	public class CharacterAnimator : ICharacterAnimationController
	{
		public float hitDuration = 0.7f;
		Animator animator;
		string current;
		float hitEnd = -1f;

		public CharacterAnimator(Animator animator)
		{
			this.animator = animator;
		}

		public void play(string animation)
		{
			if (!animator || animation == current) return;
			if (current != null) animator.SetBool(current, false);
			current = animation;
			animator.SetBool(animation, true);
		}

		public void doHit()
		{
			hitEnd = Time.time + hitDuration;
			if (animator) animator.SetTrigger("Hit");
		}

		public void setRandomNumber(int number)
		{
			if (animator) animator.SetInteger("RandomNo", number);
		}

		public bool getHit()
		{
			return Time.time < hitEnd;
		}

		public void doDead(float animationSpeed)
		{
			if (animator && animationSpeed > 0f) animator.speed = animationSpeed;
			play("Death");
		}
	}
}
