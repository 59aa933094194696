/*
 * The animation calls that CharacterAnimator implements on a character's Animator.
 */
namespace CharacterAnimationController
{
	public interface ICharacterAnimationController
	{
		void setRandomNumber(int number);
		/// <summary>
		/// In CharacterAnimator, true until hitDuration seconds after doHit.
		/// </summary>
		bool getHit();
		void doDead(float animationSpeed);
	}
}
