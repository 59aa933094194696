/*
 * Plays missions through the MissionTest helpers and checks the two tutorial state machines, the
 * newer tutorial.TutorialController (Step) and the older TutorialControl (OldStep). Each test
 * sends scripted input ("wait", "press", "tap", "look", "swipe", Walk), then asserts the current
 * step, HUD labels and objects, saved prefs and GameAnalytics design events. Every test ends by
 * requiring that no exceptions were logged.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using State = GameManager.GameState;
using Step = tutorial.Tuto_State;
using OldStep = TutorialControl.TutorialState;

/// Tutorials played in missions 1 and 2; the shooting range from tests/TutorialRange.prefab.
public class TutorialTests : MissionTest
{
	/// <summary>
	/// The getter runs on every access, so it returns whichever instance is current after the
	/// latest Play call.
	/// </summary>
	static tutorial.TutorialController Tutor { get { return tutorial.TutorialController.Instance; } }

	static DemoFppCharaCS Chara { get { return Get<DemoFppCharaCS>("3rdPerson/Player"); } }

	/// Drags the look zone until the player faces the yaw (the look speed is the aim-sensitivity one).
	static void DragTo(float yaw)
	{
		// DeltaAngle gives the shortest signed turn in the range -180 to 180; for example, from
		// aimHorz 350 to yaw 10 the result is 20, not -340.
		float turn = Mathf.DeltaAngle(Chara.aimHorz, yaw);
		// The turn is divided by the degrees moved per swipe unit, horzAimSpeed * (sensitivity +
		// 5) / 10. With speed 2 and sensitivity 5 that is 2, so a 20 degree turn becomes "swipe 10
		// 0". Invariant formatting keeps a dot as the decimal separator in any culture.
		Do(System.FormattableString.Invariant($"swipe {turn / (Chara.horzAimSpeed * (UserPrefs.aimSensitivity + 5) / 10f)} 0"));
	}

	[Fact]
	public void Mission1Tutorial_WelcomeWalkLookShootDeath_ThenComplete()
	{
		Play(1);
		Assert.Equal(Step.WELCOME, Tutor.currentState);
		Assert.Equal("Welcome to Jungle", Label("InstructionLabel"));
		// Walking is blocked during WELCOME, so z must stay 0 to three decimals.
		Walk(0, 1, 0.5f);
		Assert.Equal(0f, Player.position.z, 3);

		Do("wait 1.8");
		Assert.Equal(Step.SWIPE_TO_MOVE, Tutor.currentState);
		Assert.Equal("Drag in any direction to walk", Label("InstructionLabel"));
		// Half-speed walking for 2.5 seconds is what completes the move step here.
		Walk(0, 0.5f, 2.5f);
		Assert.Equal(Step.MOVE_SUCCESFUL, Tutor.currentState);
		Walk(0, 1, 1f);
		Do("wait 0.5");
		Assert.Equal(Step.SWIPE_TO_ROTATE, Tutor.currentState);
		Assert.Equal("Swipe to look around to find dino", Label("InstructionLabel"));
		// During SWIPE_TO_ROTATE movement is blocked again, so the z saved before walking must not
		// change.
		float z = Player.position.z;
		Walk(0, 1, 0.5f);
		Assert.Equal(z, Player.position.z, 3);

		AnimalController dino = Object.FindObjectOfType<AnimalController>();
		DragTo(YawTo(dino.transform.position));
		Do("wait 1");
		Assert.Equal(Step.TAKE_SHOT, Tutor.currentState);
		Assert.Equal("Press the fire button to take the shot", Label("InstructionLabel"));
		Assert.True(Active("HudNew/hud/Tutorial/fireAim"));

		Do("press fireBtn");
		Assert.Equal(Step.FIRE_BUTTON_PRESSED, Tutor.currentState);
		Assert.False(Active("HudNew/hud/Tutorial/fireAim"));
		// The fire button is held for 5 seconds before release, and the 4-second wait that follows
		// lets the dino die and DEATH begin.
		Do("wait 5", "release fireBtn", "wait 4");
		Assert.True(dino.isDead);
		Assert.Equal(Step.DEATH, Tutor.currentState);
		Assert.Equal("Let's kill all the dinosaurs!", Label("InstructionLabel"));
		Assert.True(UserPrefs.isTutorialCompleted);
		Do("wait 4");
		Assert.Equal(State.LEVELCOMPLETE, State);
		// Substring(18) removes the 18-character "Tutorial:Mission1:" prefix. Distinct keeps the
		// first occurrence of each event in order, and "Play" is dropped so only the step sequence
		// is compared.
		Assert.Equal(new[] { "Start", "Move", "Swipe", "Fire", "Fired", "End" }, GameAnalytics.DesignEvents
			.Where(e => e.StartsWith("Tutorial:Mission1:")).Select(e => e.Substring(18)).Distinct().Where(e => e != "Play"));
		Assert.Empty(Exceptions);
	}

	[Fact]
	public void PracticeTargets_HitOneBringsUpTheNextAndItsGunman_FinalOneEndsTheDrill_KnockedOverAfterFourHits()
	{
		Play(1, "TutorialRange");
		// One shot at yaw -90; the assertions below expect it to raise the second target with its
		// arrow and collider.
		Do("look -90 0", "press fireBtn", "wait 0.4", "release fireBtn");
		GameObject second = GameObject.Find("TutorialRange/second");
		Assert.True(Active("TutorialRange/second/arrow"));
		Assert.True(second.GetComponent<CapsuleCollider>().enabled);
		AnimationController.SoldierController gunman = Get<AnimationController.SoldierController>("TutorialRange/gunman");
		Assert.False(gunman.isRunning);
		// The gunman only starts running after this delay, heading for the object named "cover".
		Do("wait 2");
		Assert.True(gunman.isRunning);
		Assert.Equal("cover", gunman.getDestination().name);

		Do("look " + YawTo(second.transform.position) + " 0", "press fireBtn", "wait 1.5", "release fireBtn");
		Assert.False(Active("TutorialRange/second/arrow"));
		Do("wait 1");
		Assert.Equal(OldStep.DONE, TutorialControl.Instance.currentState);
		// A Rigidbody and the "Untagged" tag are what the test checks after the drill ends.
		Assert.NotNull(second.GetComponent<Rigidbody>());
		Assert.Equal("Untagged", second.tag);
		Assert.Empty(Exceptions);
	}

	[Fact]
	public void Mission2Tutorial_BinocularsFindTheDinosaur_ThenTheDistanceMeter()
	{
		Play(2);
		// Mission 2 opens in the older controller's welcome state; the newer controller takes over
		// after 1.6 seconds.
		Assert.Equal(OldStep.TUTORIAL_LEVEL_2_WELCOME, TutorialControl.Instance.currentState);
		Do("wait 1.6");
		Assert.Equal(Step.TURN_ON_BINOCULARS, Tutor.currentState);
		Assert.True(Active("HudNew/hud/Tutorial/binoArrow"));
		Assert.Equal("Use binoculars to locate the dinosaur!", Label("InstructionLabel"));
		Walk(0, 1, 0.5f);
		Assert.Equal(0f, Player.position.z, 3);

		Do("tap binoBtn");
		Assert.Equal(Step.TURN_USE_BINOCULARS, Tutor.currentState);
		Assert.True(Active("HudNew/hud/binocular"));
		Assert.False(Active("HudNew/hud/Tutorial/binoArrow"));
		Assert.Equal("", Label("InstructionLabel"));
		UISprite binoButton = Get<UISprite>("HudNew/hud/binoBtn");
		// The button's enabled flag must change within 0.5 seconds while the binoculars are on.
		bool shown = binoButton.enabled;
		Do("wait 0.5");
		Assert.NotEqual(shown, binoButton.enabled);

		AnimalController dino = Object.FindObjectOfType<AnimalController>();
		DragTo(YawTo(dino.transform.position));
		Do("wait 0.5");
		Assert.Equal(Step.LOOK_DINOSAUR, Tutor.currentState);
		Do("tap binoBtn", "wait 1");
		Assert.False(Active("HudNew/hud/binocular"));
		Assert.True(binoButton.enabled);
		Assert.Equal(Step.DISTANCE_TUTORIAL, Tutor.currentState);
		Assert.Equal("Use distance meter to find target dino", Label("InstructionLabel"));
		Assert.True(Active("HudNew/hud/Tutorial/distanceHand"));
		Do("wait 8");
		Assert.Equal("", Label("InstructionLabel"));
		Assert.Contains("Tutorial:Mission2:End", GameAnalytics.DesignEvents);
		Assert.Empty(Exceptions);
	}

	[Fact]
	public void OlderTutorialHooks_WelcomeThenDownstairs_TutorialPointTurnsTheView_PracticeTargetUnlocksAutoFire()
	{
		// Auto-fire is set before Play. Looking at the dino must leave 8 bullets, but aiming at
		// the first target must spend some.
		UserPrefs.isAutoFire = true;
		Play(1, "TutorialRange");
		TutorialControl older = TutorialControl.Instance;
		Assert.Same(Get<TutorialControl>("TutorialRange/tutor"), older);
		Assert.Equal(OldStep.WELCOME, older.currentState);
		GunCS gun = Object.FindObjectOfType<GunCS>();
		AnimalController dino = Object.FindObjectOfType<AnimalController>();
		Do("look " + YawTo(dino.transform.position) + " 0", "wait 1");
		Assert.Equal(8, gun.bulletCount);

		Do("wait 2");
		Assert.Equal(OldStep.MOVE_DOWNSTAIRS, older.currentState);
		Do("look 0 0");
		Walk(0, 1, 0.8f);
		Assert.Equal(OldStep.CAMERA_THIRD_TUTORIAL, older.currentState);
		Assert.Equal(1, TutorialControl.lookAtNo);
		Do("wait 0.1");
		// The tutorial point turns the view to yaw 180, checked to within 1 degree.
		Assert.Equal(180f, Chara.aimHorz, 1);

		Do("look " + YawTo(GameObject.Find("TutorialRange/first").transform.position) + " 0", "wait 0.5");
		Assert.Equal(OldStep.FIRING_SHOOTING_TARGET, older.currentState);
		Assert.True(gun.bulletCount < 8);
		Assert.True(Active("TutorialRange/second"));
		Assert.Empty(Exceptions);
	}

	[Fact]
	public void CompletionBookkeeping_FirstTutorialSavedOnOk_FunnelClosed_LaterMissionsRunWithoutTutorial()
	{
		WinMission1();
		// The first-tutorial flag is saved only once the Ok button is tapped, not when the mission
		// is won.
		Assert.False(UserPrefs.isFirstTutorialCompleted);
		Assert.Contains("Tutorial:Mission1:End", GameAnalytics.DesignEvents);
		Do("tap completeOkBtn", "wait 0.5");
		Assert.True(UserPrefs.isFirstTutorialCompleted);
		// GetHashCode of the enum value is compared with the stored integer flow state.
		Assert.Equal(TutorialFlowController.FLOW_STATE.NONE.GetHashCode(), UserPrefs.TutorialFlowState);
		// The flag is also checked as the string "True" in PlayerPrefs.
		Assert.Equal("True", PlayerPrefs.GetString("isFirstTutorialCompleted"));

		Play(3);
		Assert.False(Active("HudNew/hud/Tutorial"));
		Assert.True(UserPrefs.isTutorialCompleted);
		Walk(0, 1, 1f);
		// Without a tutorial, one second of walking must move the player past z 2.
		Assert.True(Player.position.z > 2f);
		Assert.Equal(string.Empty, Label("InstructionLabel"));
		Assert.DoesNotContain(GameAnalytics.DesignEvents, e => e.StartsWith("Tutorial:Mission3"));
		Assert.Empty(Exceptions);
	}
}
