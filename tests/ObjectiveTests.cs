/*
 * Plays missions 4 and 5 with test areas placed in the level, and checks objectives, bombs, the
 * hostage escort, area wake-ups, a story scene, pause, crouch, practice targets and debug tuning
 * as they play out in game time. Each test moves the player with Walk, look and swipe, lets time
 * pass with waits or Pass, and reads HUD labels, active flags, component fields and State. Every
 * test ends by asserting that no exception was logged.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using State = GameManager.GameState;

/// Objectives, story scenes, pause and debug tuning in a played mission, the objectives placed from tests/Objective*.prefab.
public class ObjectiveTests : MissionTest
{
	[Fact]
	public void Objectives_HintHoldZoneDefusesBomb_ActionButtonOpensDoor_FinalObjectiveCompletes()
	{
		Play(5, "ObjectiveCourse");
		Assert.Equal(State.GAMEPLAY, State);
		// One second walking backwards brings the hint, while the arrow's renderer stays off.
		Walk(0, -1, 1f);
		Assert.Equal("The bomb is behind you", Label("InstructionLabel"));
		Assert.False(Get<MeshRenderer>("ObjectiveCourse/arrow").enabled);

		// The next second of walking enters the hold zone, which starts the defuse and shows the
		// status slider.
		Walk(0, -1, 1f);
		Assert.Equal("Defusing Bomb...", Label("InstructionLabel"));
		Assert.True(Active("HudNew/hud/triggerStatus"));
		// The stick is released, so z must stay fixed to two decimals. Over one second the slider
		// must grow by at least 0.3 without reaching 0.99.
		float z = Player.position.z, held = Get<UISlider>("HudNew/hud/triggerStatus").sliderValue;
		Do("wait 1");
		Assert.Equal(z, Player.position.z, 2);
		Assert.InRange(Get<UISlider>("HudNew/hud/triggerStatus").sliderValue, held + 0.3f, 0.99f);
		// Two more seconds finish the hold: the bomb and the slider hide, and the objective label
		// reports it.
		Do("wait 2");
		Assert.False(Active("ObjectiveCourse/bomb"));
		Assert.False(Active("HudNew/hud/triggerStatus"));
		Assert.Equal("Bomb defused", Label("objectiveLabel"));

		Walk(0, -1, 1.5f);
		Assert.True(Active("HudNew/hud/actionBtn"));
		// The action button shows near the door and hides once tapped. The two leaves swing to 90
		// and 270 degrees of local yaw.
		Do("tap actionBtn", "wait 1");
		Assert.False(Active("HudNew/hud/actionBtn"));
		Assert.Equal(90f, GameObject.Find("ObjectiveCourse/door/leaf").transform.localEulerAngles.y, 1);
		Assert.Equal(270f, GameObject.Find("ObjectiveCourse/door/frame/leaf").transform.localEulerAngles.y, 1);

		Walk(0, -1, 1.5f);
		Assert.Equal(State.GAMEPLAY, State);
		// The final objective's label shows while the state is still GAMEPLAY. The complete screen
		// follows a second later.
		Assert.Equal("Area secured", Label("objectiveLabel"));
		Do("wait 1");
		Assert.Equal(State.LEVELCOMPLETE, State);
		Assert.Equal(1, Shown("MissionComplete"));
		Assert.True(MissionScreenStatus.LevelIsUnlocked(6, 0));
		Assert.Empty(Exceptions);
	}

	[Fact]
	public void FinalObjective_AnObjectiveAchievedToo_CompletesTheMission()
	{
		// The final objective is reached with another objective also achieved, and the mission
		// must still complete.
		Play(5, "ObjectiveWinAchieved");
		Do("wait 1.2");
		Assert.Equal(State.LEVELCOMPLETE, State);
		Assert.Equal(1, Shown("MissionComplete"));
		Assert.Empty(Exceptions);
	}

	[Fact]
	public void Objectives_PlacedWhileTheLoadingScreenHidesTheHud_FindTheInstructionLabel()
	{
		// Mission 5 is unlocked the way Play does it. The course is then placed while the loading
		// screen keeps the HUD inactive, so the objectives must still find their label.
		UserPrefs.unlockedLevels[0, UserPrefs.unlockedLevelsCount[0]++] = 5;
		Do("tap MissionsBtn", "tap Env1", "tap 5", "tap missionPlayBtn");
		Assert.False(Active("HudNew/hud"));
		Place("ObjectiveCourse");
		Do("wait 1.5", "tap tapBtn", "tap beginBtn");
		Walk(0, -1, 1f);
		Assert.Equal("The bomb is behind you", Label("InstructionLabel"));
		Assert.Empty(Exceptions);
	}

	[Fact]
	public void HoldZone_LeftEarlyFailsAndHidesTheStatus_ReenteringStartsTheHoldAgain()
	{
		Play(5, "ObjectiveCourse");
		Walk(0, -1, 2f);
		Do("wait 1.5");
		Walk(0, 1, 0.5f);
		// Leaving early hides the status at once. The instruction clears within 0.6 s, and the
		// bomb stays.
		Assert.False(Active("HudNew/hud/triggerStatus"));
		Do("wait 0.6");
		Assert.Equal("", Label("InstructionLabel"));
		Assert.True(Active("ObjectiveCourse/bomb"));

		Walk(0, -1, 0.8f);
		Assert.Equal("Defusing Bomb...", Label("InstructionLabel"));
		// Re-entering restarts the hold from near zero instead of resuming the earlier progress.
		Assert.InRange(UserPrefs.TriggerStatusValue, 0f, 0.2f);
		Do("wait 2");
		// Two seconds are not enough for the restarted hold, but 3.2 s are. After that the bomb
		// and its zone are gone and play goes on.
		Assert.True(Active("ObjectiveCourse/bomb"));
		Do("wait 1.2");
		Assert.False(Active("ObjectiveCourse/bomb"));
		Assert.False(Active("ObjectiveCourse/holdZone"));
		Assert.Equal(State.GAMEPLAY, State);
		Assert.Empty(Exceptions);
	}

	[Fact]
	public void Bombs_ShotBombSetsOffTheNextAndTheCar_UndefusedMissionBombFailsWhenTheClockRunsOut()
	{
		Play(5, "ObjectiveBombs");
		// Shooting bombA at yaw -90 sets off bombB and the car in turn. The car's rigidbody stops
		// being kinematic, so physics moves it.
		Do("look -90 0", "press fireBtn", "wait 0.5", "release fireBtn");
		Assert.False(Active("ObjectiveBombs/bombA/barrel"));
		Assert.True(Active("ObjectiveBombs/bombA/blast"));
		Assert.True(Active("ObjectiveBombs/bombA/fire"));
		Assert.True(Active("ObjectiveBombs/bombB/blast"));
		Assert.False(Active("ObjectiveBombs/bombB/barrel"));
		Assert.True(Get<CarToFire>("ObjectiveBombs/car").isOnFire);
		Assert.True(Active("ObjectiveBombs/car/flames"));
		Assert.False(Get<Rigidbody>("ObjectiveBombs/car").isKinematic);
		Assert.Equal(State.GAMEPLAY, State);

		// When the clock runs out, the undefused bomb's camera takes over and player control is
		// disabled, while the state is still GAMEPLAY. The blast follows at 2 s and the failure 3
		// s later.
		Pass(ClockLeft() + 1);
		Assert.True(Active("ObjectiveBombs/missionBomb/bombCamera"));
		Assert.False(Get<DemoFppGameCS>("3rdPerson").enabled);
		Assert.Equal(State.GAMEPLAY, State);
		Do("wait 2");
		Assert.True(Active("ObjectiveBombs/missionBomb/blast"));
		Do("wait 3");
		Assert.Equal(State.LEVELFAIL, State);
		Assert.Equal(1, Shown("MissionFailed"));
		Assert.Equal("Bomb Exploded", Label("reasonLabel"));
		Assert.Empty(Exceptions);
	}

	[Fact]
	public void Civilian_FoundStepsInFrontFacingThePlayer_NextObjectiveFollows_OnARescueLevelTimeUpKillsHerAndFails()
	{
		Play(5, "ObjectiveEscort");
		// The rescue flag is set on the running mission after Play, so it applies only to this
		// run.
		MissionManager.currentMission.missionInfo.isCivilianRescueLevel = true;
		Walk(0, -1, 1f);
		GameObject hostage = GameObject.Find("ObjectiveEscort/hostage");
		Assert.NotNull(hostage);
		Transform eyes = Camera.main.transform;
		Vector3 ahead = hostage.transform.position - eyes.position;
		// The hostage stands 5 units from the camera horizontally, at height 0.2. Both dot
		// products are positive, so she is in front of the camera and facing the player.
		Assert.Equal(5f, new Vector2(ahead.x, ahead.z).magnitude, 1);
		Assert.True(Vector3.Dot(eyes.forward, ahead) > 0);
		Assert.Equal(0.2f, hostage.transform.position.y, 3);
		Assert.True(Vector3.Dot(hostage.transform.forward, Player.position - hostage.transform.position) > 0);
		Assert.False(Active("ObjectiveEscort/fence"));
		Assert.Equal("Hostage found", Label("objectiveLabel"));

		// After 4.5 s the escort objective follows: the jeep shows, the found marker hides, and
		// both labels give the new instruction.
		Do("wait 4.5");
		Assert.True(Active("ObjectiveEscort/jeep"));
		Assert.False(Active("ObjectiveEscort/found"));
		Assert.Equal("Lead her to the jeep", Label("InstructionLabel"));
		Assert.Equal("Lead her to the jeep", Label("objectiveNote"));

		// On a rescue level, time running out kills the hostage first. The failure comes 2.5 s
		// later, giving her death as the reason.
		Pass(ClockLeft() + 1);
		Assert.True(hostage.GetComponent<Animator>().GetBool("Death"));
		Assert.Equal(State.GAMEPLAY, State);
		Do("wait 2.5");
		Assert.Equal(State.LEVELFAIL, State);
		Assert.Equal("Civilian killed", Label("reasonLabel"));
		Assert.Empty(Exceptions);
	}

	[Fact]
	public void AreaWakeUp_SceneryShownWhileInside_AnimalsAppearAfterTheWaitInside_OnceOnly()
	{
		Play(5, "ObjectiveArea");
		// Single requires the camp to list exactly one hidden animal.
		GameObject grazer = Get<MiniMission>("ObjectiveArea/camp").enemyVisibleList.Single();
		Assert.False(grazer.activeSelf);
		Assert.False(Active("ObjectiveArea/scenery/rocks"));
		// Walking right for 1.5 s enters the area and shows its scenery. Another 1.5 s leaves it
		// and hides the scenery again.
		Walk(1, 0, 1.5f);
		Assert.True(Active("ObjectiveArea/scenery/rocks"));
		Assert.True(Active("ObjectiveArea/scenery/bush"));
		Walk(1, 0, 1.5f);
		Assert.False(Active("ObjectiveArea/scenery/rocks"));

		// In the wake zone the animal stays hidden until a further second passes.
		// isToActiveOnTrigger is then cleared, so the zone does not fire again.
		Walk(1, 0, 1.2f);
		Assert.False(grazer.activeSelf);
		Do("wait 1");
		Assert.True(grazer.activeSelf);
		Assert.False(Get<MiniMission>("ObjectiveArea/camp").isToActiveOnTrigger);
		Assert.Empty(Exceptions);
	}

	[Fact]
	public void StoryFlashBack_TimedBombCuesIt_StoryCameraAndDialog_ThenControlReturns()
	{
		// The story area is placed after Play, so its timing counts from here. Story mode starts
		// by 4.2 s and disables player control.
		Play(5);
		Place("ObjectiveStory");
		Camera eyes = Camera.main;
		Do("wait 4.2");
		Assert.True(ModeController.isStoryModeActive);
		Assert.False(Get<DemoFppGameCS>("3rdPerson").enabled);
		Do("wait 1.5");
		Assert.True(Active("ObjectiveStory/story/storyCamera"));
		Assert.False(eyes.enabled);
		// By 5.7 s the story camera has replaced the main camera, which eyes keeps so it can be
		// checked off and then on again.
		Assert.Equal(1, Shown("TutorialDialog"));
		Do("wait 1.5");
		Assert.Equal("The raptors broke out of this camp", GameObject.Find("TutorialDialog(Clone)/tutorialText").GetComponent<UILabel>().text);
		float yaw = Get<DemoFppCharaCS>("3rdPerson/Player").aimHorz;
		// A swipe during the story must leave the aim unchanged.
		Do("swipe 3 0", "wait 0.2");
		Assert.Equal(yaw, Get<DemoFppCharaCS>("3rdPerson/Player").aimHorz, 2);

		// Six seconds later the story ends: the main camera and control return, the bomb has
		// blown, and a swipe turns the aim again.
		Do("wait 6");
		Assert.False(ModeController.isStoryModeActive);
		Assert.True(eyes.enabled);
		Assert.False(Active("ObjectiveStory/story/storyCamera"));
		Assert.Equal(0, Shown("TutorialDialog"));
		Assert.True(Get<DemoFppGameCS>("3rdPerson").enabled);
		Assert.True(Active("ObjectiveStory/bomb/blast"));
		Do("swipe 3 0", "wait 0.2");
		Assert.NotEqual(yaw, Get<DemoFppCharaCS>("3rdPerson/Player").aimHorz);
		Do("wait 4");
		Assert.False(Active("ObjectiveStory/story"));
		Assert.Equal(State.GAMEPLAY, State);
		Assert.Empty(Exceptions);
	}

	[Fact]
	public void PauseListsTargets_ResumeGoesOn_Crouch_AbortBackToMenusKeepingSkulls()
	{
		Play(4);
		Do("tap pauseBtn");
		Assert.Equal(State.PAUSED, State);
		Assert.Equal(1, Shown("Paused"));
		// Pause sets timeScale to 0 and lists the mission's targets. Camera.main reads as false,
		// and the clock holds still for 2 s.
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal("Compsognathus", Label("dino1"));
		Assert.Equal("1", Label("target1"));
		Assert.Equal("Diplodocus", Label("dino2"));
		Assert.False(Camera.main);
		int clock = ClockLeft();
		Do("wait 2");
		Assert.Equal(clock, ClockLeft());

		Do("tap resumeBtn", "wait 2");
		Assert.Equal(State.GAMEPLAY, State);
		Assert.Equal(0, Shown("Paused"));
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Camera.main);
		Assert.True(Get<DemoFppGameCS>("3rdPerson").enabled);
		Assert.True(ClockLeft() < clock);

		Transform eyes = Camera.main.transform;
		float standing = eyes.localPosition.y;
		// reloadBtn toggles crouch, lowering the camera by 0.8 and restoring it on the second tap.
		Do("tap reloadBtn");
		Assert.True(Get<DemoFppCharaCS>("3rdPerson/Player").isCrouching);
		Assert.Equal(standing - 0.8f, eyes.localPosition.y, 3);
		Do("tap reloadBtn");
		Assert.Equal(standing, eyes.localPosition.y, 3);

		// Aborting adds all 3 headshots as saved skulls and leaves currentMissionNo at 4.
		MissionManager.headShots = 3;
		int skulls = UserPrefs.totalSkulls;
		Do("tap pauseBtn", "tap abortBtn", "wait 0.5");
		Assert.Equal(State.MAINMENU, State);
		Assert.Equal(1, Shown("MainMenu"));
		Assert.Equal(0, Shown("Paused"));
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(skulls + 3, UserPrefs.totalSkulls);
		Assert.Equal(4, UserPrefs.currentMissionNo);
		Assert.Equal(UserPrefs.totalSkulls.ToString(), PlayerPrefs.GetString("totalSkulls"));
		Assert.Empty(Exceptions);
	}

	[Fact]
	public void HudControlHeldKeepsTheViewStill_PracticeTargetsStreamPast()
	{
		Play(5);
		Place("TutorialRange");
		DemoFppCharaCS chara = Get<DemoFppCharaCS>("3rdPerson/Player");
		float yaw = chara.aimHorz;
		// While fire is held a swipe does not turn the view. After release, the same swipe does.
		Do("press fireBtn");
		Do("swipe 2 0", "wait 0.1");
		Assert.Equal(yaw, chara.aimHorz, 2);
		Do("release fireBtn");
		Do("swipe 2 0", "wait 0.1");
		Assert.NotEqual(yaw, chara.aimHorz);

		Do("wait 1.8");
		// At 1.8 s exactly one moving target exists, tagged ShootingTarget, at z -2.5 with x
		// between -5 and -3.
		ObjectMovement[] targets = Object.FindObjectsOfType<ObjectMovement>();
		Assert.Single(targets);
		Assert.Equal("ShootingTarget", targets[0].tag);
		Vector3 at = targets[0].transform.position;
		Assert.InRange(at.x, -5f, -3f);
		Assert.Equal(-2.5f, at.z);
		Do("wait 1");
		// The target moves 2 units along x in one second.
		Assert.Equal(at.x + 2f, targets[0].transform.position.x, 1);
		Do("wait 3");
		// Three targets exist 3 s later. A second after that the first one has been destroyed,
		// which Unity's bool conversion reports as false.
		Assert.Equal(3, Object.FindObjectsOfType<ObjectMovement>().Length);
		Do("wait 1");
		Assert.False(targets[0]);
		Assert.Equal(2, Object.FindObjectsOfType<ObjectMovement>().Length);
		Assert.Empty(Exceptions);
	}

	[Fact]
	public void DebugTuning_SearchRadiusAndFollowTimeStepWithinBounds_NextMissionStartsFresh()
	{
		Play(5);
		Assert.Equal(70f, MiniMission.PlayerRadiusMax);
		Assert.Equal(16f, AnimationController.SoldierController.TIME_TO_FOLLOW_PLAYER);
		// The radius steps by 10: 70 goes to 80. Five down taps would reach 30 but stop at 40.
		Do("tap radiusUpBtn");
		Assert.Equal(80f, MiniMission.PlayerRadiusMax);
		Assert.Equal("Radius 80  Follow 16s", Label("debugLabel"));
		for (int i = 0; i < 5; i++) Do("tap radiusDownBtn");
		Assert.Equal(40f, MiniMission.PlayerRadiusMax);
		// Follow time steps by 5: 16 goes to 21. Five down taps would reach -4 but stop at 0.
		Do("tap followUpBtn");
		Assert.Equal(21f, AnimationController.SoldierController.TIME_TO_FOLLOW_PLAYER);
		for (int i = 0; i < 5; i++) Do("tap followDownBtn");
		Assert.Equal(0f, AnimationController.SoldierController.TIME_TO_FOLLOW_PLAYER);
		Assert.Equal("Radius 40  Follow 0s", Label("debugLabel"));

		// Aborting and playing again restores both defaults, so tuning lasts only for the mission
		// it was made in.
		Do("tap pauseBtn", "tap abortBtn", "wait 0.5");
		Play(5);
		Assert.Equal(70f, MiniMission.PlayerRadiusMax);
		Assert.Equal(16f, AnimationController.SoldierController.TIME_TO_FOLLOW_PLAYER);
		Assert.Empty(Exceptions);
	}
}
