/*
 * Plays missions from the main menu through the MissionTest helpers and checks what follows their
 * end. It covers the complete, failed, game-complete and rate-us screens, the rewards and progress
 * written to UserPrefs and PlayerPrefs, the analytics events, the time scale, and the menu each
 * button leads back to. Totals are read before a mission and compared as differences afterwards,
 * so the checks do not depend on the starting balance. Progress is checked again after Restart to
 * show it was saved.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using State = GameManager.GameState;

/// Mission end: complete, failed and game complete, and the rules they rest on, played from the main menu.
public class MissionEndTests : MissionTest
{
	[Fact]
	public void MissionComplete_PaysStarsUnlocksNextSaves_OkBackToMenusOnNextMission()
	{
		// Cash and skulls are captured before the win so the reward can be checked as a
		// difference.
		int cash = UserPrefs.totalCash, skulls = UserPrefs.totalSkulls;
		WinMission1();
		Assert.Equal(State.LEVELCOMPLETE, State);
		Assert.Equal(1, Shown("MissionComplete"));
		int earned = UserPrefs.totalCash - cash;
		// Mission 1 counts as full accuracy: 100 + 10 xp and 2 a headshot on top of its cash.
		Assert.Equal(MissionManager.mission[0].cashToEarn + 110 + 2 * MissionManager.headShots, earned);
		Assert.Equal(earned.ToString(), Label("cashEarnedLabel"));
		Assert.Equal("100", Label("accuracyLabel"));
		// Xp is only checked as at least 110 (100 accuracy plus 10), since the total may also hold
		// xp earned before this mission.
		Assert.True(UserPrefs.totalXp >= 110, "xp " + UserPrefs.totalXp);
		// A completed mission turns half the headshots into skulls, rounded down by integer
		// division: 3 headshots add 1 skull, and 1 adds none.
		Assert.Equal(skulls + MissionManager.headShots / 2, UserPrefs.totalSkulls);
		// starsOnMissions is indexed from zero, so index 0 holds mission 1's stars.
		Assert.Equal(3, UserPrefs.starsOnMissions[0]);
		Assert.True(MissionScreenStatus.LevelIsUnlocked(2, 0));
		Assert.True(MissionScreenStatus.LevelIsPlayed(1, 0));
		Assert.Equal(UserPrefs.totalCash.ToString(), PlayerPrefs.GetString("totalCash"));
		Assert.Contains("MissionSuccess::Mission1", GameAnalytics.DesignEvents);
		// The complete screen freezes play with timeScale 0, and leaving it must restore 1.
		Assert.Equal(0f, Time.timeScale);

		Do("tap completeOkBtn", "wait 0.5");
		Assert.Equal(State.MAINMENU, State);
		Assert.Equal(1, Shown("MainMenu"));
		Assert.Equal(0, Shown("MissionComplete"));
		Assert.Equal(1f, Time.timeScale);
		// OK moves the current mission on by one, so the menu's next PLAY starts mission 2.
		Assert.Equal(2, UserPrefs.currentMissionNo);
		Assert.Equal(UserPrefs.totalCash.ToString(), Label("cashLabel"));
		Assert.Empty(Exceptions);
	}

	[Fact]
	public void MissionComplete_AfterMission1_HitsOnTheAnimalsHeadScoreAccuracyXpAndStars()
	{
		// Play unlocks mission 2 first if it is locked, so this test does not depend on winning
		// mission 1 first.
		Play(2);
		Vector3 head = Object.FindObjectOfType<AnimalController>().transform.Find("head").position;
		// Invariant formatting writes the yaw with a dot as the decimal separator in any culture,
		// so the look command parses the same everywhere.
		Do(System.FormattableString.Invariant($"look {YawTo(head)} 0"));
		int cash = UserPrefs.totalCash;
		Do("press fireBtn", "wait 5", "release fireBtn", "wait 8");
		Assert.Equal(State.LEVELCOMPLETE, State);
		// Every hit on the head: 75 accuracy, and xp of accuracy + 10 + 2 a headshot on the base cash.
		Assert.Equal("75", Label("accuracyLabel"));
		// Worked: accuracy 75 plus 10 gives the 85 added to the base cash, and each headshot adds
		// 2.
		Assert.Equal(MissionManager.mission[1].cashToEarn + 85 + 2 * MissionManager.headShots, UserPrefs.totalCash - cash);
		Assert.Equal(3, UserPrefs.starsOnMissions[1]);
	}

	[Fact]
	public void MissionFailed_TimeUpShowsTheReason_SkullsKept_NextSkipsToTheNextMission()
	{
		Play(2);
		// headShots is set directly so the number of skulls kept on failing is known.
		MissionManager.headShots = 2;
		int skulls = UserPrefs.totalSkulls;
		// ClockLeft gives whole seconds and the clock runs out within the next second, so one
		// extra second is enough to pass the limit. For example, a label of 01:30 gives 90, and 91
		// s are then run.
		Pass(ClockLeft() + 1);
		Assert.Equal(State.LEVELFAIL, State);
		Assert.Equal(1, Shown("MissionFailed"));
		Assert.Equal("Time's up", Label("reasonLabel"));
		Assert.Equal("NEXT", Label("skipLabel"));
		Assert.Equal(0f, Time.timeScale);
		// Unlike a win, a failure adds every headshot as a skull: 2 headshots add 2, not 1.
		Assert.Equal(skulls + 2, UserPrefs.totalSkulls);
		Assert.Equal(UserPrefs.totalSkulls.ToString(), PlayerPrefs.GetString("totalSkulls"));
		Assert.Contains("MissionFail::Enviornment01_Dust Day:Mission2", GameAnalytics.DesignEvents);

		// NEXT skips the failed mission. Both the current mission and the first environment's last
		// selected mission move to 3.
		Do("tap failNextBtn", "wait 0.5");
		Assert.Equal(State.MAINMENU, State);
		Assert.Equal(0, Shown("MissionFailed"));
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(3, UserPrefs.currentMissionNo);
		Assert.Equal(3, UserPrefs.lastMissionSelected[0]);
		Assert.Empty(Exceptions);
	}

	[Fact]
	public void FailedScreen_PackageOfferClosesBackToIt_OkReturnsWithoutSkipping()
	{
		Play(3);
		Pass(ClockLeft() + 1);
		// The package offer opens over the failed screen, which stays shown. Cancelling it returns
		// to LEVELFAIL, not to a menu.
		Do("tap packageBtn");
		Assert.Equal(State.BUYPACKAGE, State);
		Assert.Equal(1, Shown("BuyPackage"));
		Assert.Equal(1, Shown("MissionFailed"));
		Do("tap packageCancelBtn");
		Assert.Equal(State.LEVELFAIL, State);
		Assert.Equal(0, Shown("BuyPackage"));
		Assert.Equal(1, Shown("MissionFailed"));

		// OK, unlike NEXT, leaves the current mission at 3, the mission that failed.
		Do("tap failOkBtn", "wait 0.5");
		Assert.Equal(State.MAINMENU, State);
		Assert.Equal(1, Shown("MainMenu"));
		Assert.Equal(3, UserPrefs.currentMissionNo);
		Assert.Equal(1f, Time.timeScale);
		Assert.Empty(Exceptions);
	}

	[Fact]
	public void Retry_FromTheCompleteAndTheFailedScreens_RestartsTheMissionWithFreshStats()
	{
		WinMission1();
		// Energy is read after the win so the test can assert that a retry costs none.
		int energy = UserPrefs.userEnergy;
		Do("tap completeRetryBtn", "wait 0.5");
		Assert.Equal("Enviornment01", Application.loadedLevelName);
		Assert.Equal(0, Shown("MissionComplete"));
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Active("HudNew/MissionStart"));
		Assert.Equal(energy, UserPrefs.userEnergy);
		Assert.Equal(1, UserPrefs.currentMissionNo);
		// The counters and flags of the reloaded mission must be back at their starting values, or
		// the replay would begin partly done.
		Assert.Equal(0, MissionManager.currentMission.enemyKilled);
		Assert.Equal(1, MissionManager.currentMission.TotalEnemiesToKill);
		Assert.False(MissionManager.LastBullet);
		Assert.False(MissionManager.currentMission.IsObjectiveAciveDone);
		Do("wait 1");
		Assert.Equal("8 / 8", Label("bulletsLabel"));
		// tapBtn dismisses the start panel shown by the retry. The rest repeats WinMission1's
		// winning steps.
		Do("tap tapBtn", "look 40 0", "press fireBtn", "wait 5", "release fireBtn", "wait 8");
		Assert.Equal(State.LEVELCOMPLETE, State);
		Do("tap completeOkBtn", "wait 0.5");

		Play(3);
		// A nonzero headShots lets the test see that the retry resets it.
		MissionManager.headShots = 4;
		Pass(ClockLeft() + 1);
		Do("tap failRetryBtn", "wait 0.5");
		Assert.Equal(0, Shown("MissionFailed"));
		Assert.False(GameManager.isGameOver);
		Assert.Equal(0, MissionManager.headShots);
		Assert.Equal(string.Empty, MissionManager.missionFailedReason);
		Do("wait 0.6", "tap tapBtn");
		Assert.Equal(State.GAMEPLAY, State);
		// The clock must have restarted at mission 3's full totalTime, less at most 2 s for the
		// time already run.
		Assert.InRange(ClockLeft(), MissionManager.mission[2].totalTime - 2, MissionManager.mission[2].totalTime);
		Pass(ClockLeft() + 1);
		Assert.Equal(State.LEVELFAIL, State);
		Assert.Empty(Exceptions);
	}

	[Fact]
	public void Progress_NextMissionUnlockedOnce_BestStarsKept_SurvivesRestart()
	{
		Win(2);
		Assert.True(MissionScreenStatus.LevelIsUnlocked(3, 0));
		// The unlock count and stars are kept so they can be compared after Restart and after a
		// replay.
		int unlocked = UserPrefs.unlockedLevelsCount[0], stars = UserPrefs.starsOnMissions[1];
		Assert.InRange(stars, 1, 3);
		Assert.Equal(1, UserPrefs.totalLevelsPlayed);
		Do("tap completeOkBtn", "wait 0.5");
		// Restart reloads from saved data, so every assertion after it checks what was persisted.
		Restart();
		Assert.True(MissionScreenStatus.LevelIsUnlocked(3, 0));
		Assert.True(MissionScreenStatus.LevelIsPlayed(2, 0));
		Assert.Equal(stars, UserPrefs.starsOnMissions[1]);
		Assert.Equal(1, UserPrefs.totalLevelsPlayed);
		Assert.Equal(unlocked, UserPrefs.unlockedLevelsCount[0]);
		Assert.False(Get<UISprite>("MainMenu(Clone)/levelPanel/3/lock").enabled);

		// A second win of mission 2 must not unlock again, must not count another level played,
		// and must not lower the best stars.
		Win(2);
		Do("tap completeOkBtn", "wait 0.5");
		Assert.Equal(unlocked, UserPrefs.unlockedLevelsCount[0]);
		Assert.Equal(1, UserPrefs.totalLevelsPlayed);
		Assert.True(UserPrefs.starsOnMissions[1] >= stars);
		Assert.Empty(Exceptions);
	}

	[Fact]
	public void GameComplete_AfterTheLastMissionOkShowsIt_OkGoesToTheMissionsScreen()
	{
		// Mission 20 is the last one. Win unlocks it directly, so no earlier mission has to be
		// played.
		Win(20);
		Assert.Equal(State.LEVELCOMPLETE, State);
		Do("tap completeOkBtn", "wait 0.5");
		Assert.Equal(State.MAINMENU, State);
		Assert.Equal(1, Shown("GameComplete"));
		Assert.Equal(1, Shown("MainMenu"));
		// currentMissionNo stays at 20 instead of moving past the last mission.
		Assert.Equal(20, UserPrefs.currentMissionNo);
		Do("tap gameCompleteOkBtn");
		Assert.Equal(State.MISSIONSSCREEN, State);
		Assert.Equal(0, Shown("GameComplete"));
		Assert.Equal(1, Shown("MissionsScreen"));
		Assert.Equal(0, Shown("MainMenu"));
		Do("tap levelsBackBtn");
		Assert.Equal(State.ENVIRONEMNTS, State);
		Assert.Empty(Exceptions);
	}

	[Fact]
	public void PauseAndAbort_ScreenFlow_PauseOnlyInPlay_ResumeTwice_AbortThenMenusGoBackAndPlayAgain()
	{
		// The pause tap lands during loading, before the start panel is dismissed, and must be
		// ignored.
		Do("tap MissionsBtn", "tap Env1", "tap missionPlayBtn", "wait 1.5", "tap pauseBtn");
		Assert.Equal(State.LOADING, State);
		Assert.Equal(0, Shown("Paused"));
		// Pausing, resuming, then pausing again shows that resume leaves pause usable.
		Do("tap tapBtn", "tap pauseBtn", "tap resumeBtn", "tap pauseBtn");
		Assert.Equal(State.PAUSED, State);
		Assert.Equal(1, Shown("Paused"));
		Do("tap resumeBtn");
		Assert.Equal(State.GAMEPLAY, State);
		Assert.Equal(0, Shown("Paused"));
		Do("tap pauseBtn", "tap abortBtn", "wait 0.5");
		Assert.Equal(State.MAINMENU, State);
		OnlyShown("MainMenu");

		// BACK from missions and home from environments and store each leave only their target
		// screen shown.
		Do("tap MissionsBtn", "tap Env1", "tap levelsBackBtn");
		Assert.Equal(State.ENVIRONEMNTS, State);
		OnlyShown("Environments");
		Do("tap envHomeBtn", "tap StoreBtn", "tap storeHomeBtn");
		Assert.Equal(State.MAINMENU, State);
		OnlyShown("MainMenu");

		// A mission played after an abort must still start and pause normally.
		Play(1);
		Assert.Equal(State.GAMEPLAY, State);
		Do("tap pauseBtn");
		Assert.Equal(1, Shown("Paused"));
		Do("tap resumeBtn");
		Assert.Equal(State.GAMEPLAY, State);
		Assert.Empty(Exceptions);
	}

	[Fact]
	public void RateUs_OnEveryFourthWin_LaterAsksAgain_RatedNeverAgain()
	{
		// Mission 1 is won twelve times. The prompt appears after the 4th and the 8th win. Rating
		// on the 8th stops it, which the 12th win checks.
		for (int win = 1; win <= 12; win++)
		{
			Win(1);
			Assert.Equal(State.LEVELCOMPLETE, State);
			Do("tap completeOkBtn", "wait 0.3");
			if (win == 4)
			{
				Assert.Equal(State.RATEUS, State);
				Assert.Equal(1, Shown("RateUs"));
				// Later leaves isRatesUS false, so the prompt comes back on the 8th win.
				Do("tap rateLaterBtn", "wait 0.3");
				Assert.False(UserPrefs.isRatesUS);
			}
			else if (win == 8)
			{
				Assert.Equal(State.RATEUS, State);
				// Rating must set isRatesUS, restore timeScale and log that the store page was
				// opened.
				Do("wait 2.5", "tap rateYesBtn", "tap rateNowBtn", "wait 0.3");
				Assert.True(UserPrefs.isRatesUS);
				Assert.Equal(1f, Time.timeScale);
				Assert.Contains(Log, l => l.Contains("play.google.com"));
			}
			// Every win, prompted or not, ends on the main menu with the prompt hidden.
			Assert.Equal(State.MAINMENU, State);
			Assert.Equal(0, Shown("RateUs"));
			Assert.Equal(1, Shown("MainMenu"));
		}
		Assert.Empty(Exceptions);
	}

	[Fact]
	public void MissionCompletesOnce_TwoLastObjectivesReachedTogether_OneResultOneReward()
	{
		int cash = UserPrefs.totalCash, cashToEarn = MissionManager.mission[4].cashToEarn;
		// The setUp places a second ObjectiveWin next to the first, so two final objectives are
		// reached at the same moment.
		Play(5, "ObjectiveWin", area => Place("ObjectiveWin"));
		Do("wait 1.2");
		Assert.Equal(State.LEVELCOMPLETE, State);
		Do("wait 1");
		Assert.Equal(1, Shown("MissionComplete"));
		// Exactly one success event must be logged, however many objectives ended the mission.
		Assert.Single(GameAnalytics.DesignEvents.Where(e => e == "MissionSuccess::Mission5"));
		int earned = UserPrefs.totalCash - cash;
		// The payout must lie between cashToEarn and 198 above it. A second reward would push it
		// past that bound whenever cashToEarn exceeds 198.
		Assert.InRange(earned, cashToEarn, cashToEarn + 198);
		Assert.Equal(earned.ToString(), Label("cashEarnedLabel"));
		Do("tap completeOkBtn", "wait 0.5");
		Assert.Equal(State.MAINMENU, State);
		Assert.Equal(6, UserPrefs.currentMissionNo);
		Assert.Empty(Exceptions);
	}
}
