/*
 * Runs the three-step intro briefing. The screen object tagged IntroScreen finds the typewriter
 * label, waits 1.1 seconds for its animation and shows the START text. Separate button instances
 * of this class then read and advance the static currentState and introTextLabel. They never find
 * the label themselves, so the screen's Start must run first. Finishing or skipping restores the
 * previous game state and destroys the intro screen.
 */
using UnityEngine;
using System.Collections;

public class IntroControl : MonoBehaviour {
	private enum IntroState{
			START,
			MID,
			FINISH
		}
		/// <summary>
		/// Static, so the screen and both buttons share one state even though each object has its
		/// own component.
		/// </summary>
		private static IntroState currentState;
	private static TypeWriterScript introTextLabel;

		void Start () {
			// Button instances skip this, so only the screen sets the shared label and starts the
			// timer.
			if(gameObject.CompareTag("IntroScreen")){
				introTextLabel=GameObject.Find("introTextLabel").GetComponent<UILabel>().GetComponent<TypeWriterScript>();
				StartCoroutine(WaitForAnimation());
			}
		}
		
		void Update () {
				
		}
		private void ChangeState(IntroState state){
			currentState=state;
			SetIntroState();
		}
		private void SetIntroState(){
			switch ( currentState ) {
			case IntroState.START:
				introTextLabel.displayInstruction("Welcome to the Frozen Frontier soldier! I'm Major Rick Stone and I will give you a briefing about your mission.");
				SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.TYPEWRITERLONG);
				break;
			case IntroState.MID:
				introTextLabel.displayInstruction("Konard glacier is a disputed territory between us and the neighbouring country. We have confirmed intelligence reports that enemy has fortified its position in a far off but strategically sensitive area of the glacier.");
				SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.TYPEWRITERLONG);
				break;
			case IntroState.FINISH:
				introTextLabel.displayInstruction("Your mission is to penetrate the area. Destroy enemy supply line, communication channels  and military installations. Remember once you cross the enemy lines you are on your own. Best of luck.");
				SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.TYPEWRITERLONG);
				// This method runs on the instance whose ChangeState was called, which is the next
				// button when advancing. So that button relabels itself DONE.
				if(gameObject.name=="nextBtn"){
					gameObject.GetComponentInChildren<UILabel>().text="DONE";
				}
				break;
			}
		}
		private IntroState GetNextState(){
			if(currentState==IntroState.START){
				return IntroState.MID;
			} else if (currentState==IntroState.MID){
				return IntroState.FINISH;
			}
			// FINISH maps to itself, but OnClick handles FINISH before asking for a next state.
			return IntroState.FINISH;
		}
		private void OnClick () {
			if (gameObject.name == "nextBtn") {
				if(currentState==IntroState.FINISH){
				SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
				// Returns to the game state active before the intro opened.
				SingeltonBase<GameManager>.Instance.SetCurrentGameState(SingeltonBase<GameManager>.Instance.GetPreviousGameState());
				Destroy(GameObject.FindGameObjectWithTag("IntroScreen"));
				} else {
					ChangeState(GetNextState());
				}
			} else if (gameObject.name == "skipBtn") {
				SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
				SingeltonBase<GameManager>.Instance.SetCurrentGameState(SingeltonBase<GameManager>.Instance.GetPreviousGameState());
				Destroy(GameObject.FindGameObjectWithTag("IntroScreen"));
			}
		}
		
		private IEnumerator WaitForAnimation()
		{
			yield return new WaitForSeconds(1.1f);
			ChangeState(IntroState.START);
		}
}
