/*
 * Drives the game end to end with the example's Program.run commands and Engine.frame, then checks
 * the state the scripts leave in objects, PlayerPrefs and the captured console. The constructor
 * points PlayerPrefs at a new temporary file and resets the static fields that Engine.start leaves
 * alone. It also swaps Console.Out for a StringWriter, so count can find logged lines such as clip
 * plays and ad calls, and Dispose puts the console back. Parallel runs are turned off for the
 * assembly because Engine, Input, Time, Console and PlayerPrefs are all shared static state.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The jobs, driven as the start drives them: the example's scenes, frames and commands. Each test starts
/// from a fresh PlayerPrefs file and the static state that a new process has.
/// </summary>
public class GameTests : IDisposable
{
	/// <summary>
	/// A PlayerPrefs file line that sets the play counter to 3. The tutorial tests show the
	/// tutorial still running at 2 and off once the counter reads 3.
	/// </summary>
	const string tutorialDone = "gameRestartNo\t3";
	readonly StringWriter output = new StringWriter();
	readonly TextWriter console = Console.Out;

	public GameTests()
	{
		// GetTempFileName creates an empty file, so a test that writes no prefs starts with none.
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.GetTempFileName());
		GameManager.gameOverB = false;
		AvtaarScreenManager.avtaarNo = 0;
		Console.SetOut(output);
		// Engine.start looks its scene up in Engine.scenes, so the scenes must be registered
		// before any test starts a run.
		Scenes.register();
	}

	public void Dispose() { Console.SetOut(console); }

	/// <summary>
	/// Takes effect only at the next Engine.start, which is where PlayerPrefs.load reads the file.
	/// </summary>
	static void prefs(params string[] lines) { File.WriteAllLines(Environment.GetEnvironmentVariable("PLAYERPREFS_FILE"), lines); }
	static void run(params string[] commands) { commands.ToList().ForEach(Program.run); }
	/// <summary>
	/// The splash test shows the menu arriving between 6.9 and 7.9 seconds, so 8 seconds is enough.
	/// </summary>
	static void toMenu() { Engine.start(0); run("wait 8"); }
	/// <summary>
	/// disableAnchors is the tap on TapToPlay. Play has not started 0.1 s later but has after 2 s,
	/// as the tap test shows.
	/// </summary>
	static void play() { toMenu(); run("click StartManager.disableAnchors", "wait 2"); }
	static int score() { return GameManager.instance.getGameScore(); }
	static int screen() { return BackButton.instance.CurrentScreen; }
	/// <summary>
	/// Counts lines of captured output, so two matches on one line count once.
	/// </summary>
	int count(string text) { return output.ToString().Split('\n').Count(l => l.Contains(text)); }

	/// <summary>
	/// Stops as soon as done holds, stepping at most seconds*60 frames, then asserts, so a
	/// condition that is never reached fails the test.
	/// </summary>
	static void until(Func<bool> done, float seconds)
	{
		for (int i = 0; i < seconds * 60 && !done(); i++)
			Engine.frame();
		Assert.True(done());
	}

	[Fact]
	public void splashWaitsForTheAdSdkThenOpensTheMenu()
	{
		Engine.start(0);
		run("wait 6.9");
		Assert.True(UIManager.instance == null);
		run("wait 1");
		Assert.True(UIManager.instance.startMenuScreenObj.activeSelf);
		Assert.Equal(ScreenStates1.Menu, screen());
	}

	[Fact]
	public void menuShowsTheSavedBestScoreAndTheChosenTrain()
	{
		toMenu();
		Assert.Equal("0", StartManager.instance.bestScoreLabel.text);
		prefs("userBestScore\t42");
		// avtaarNo is static and Engine.start leaves it alone, so the next menu shows train index
		// 2.
		AvtaarScreenManager.avtaarNo = 2;
		toMenu();
		Assert.Equal("42", StartManager.instance.bestScoreLabel.text);
		Assert.Equal(new[] { false, false, true }, StartManager.instance.playerOnMenu.Select(t => t.activeSelf));
	}

	[Fact]
	public void tapToPlaySlidesTheMenuAwayAndStartsPlayWithMusic()
	{
		toMenu();
		run("click StartManager.disableAnchors", "wait 0.1");
		Assert.False(StartManager.instance.logo.GetComponent<UIAnchor>().enabled);
		Assert.False(GameManager.instance.gameStartB);
		run("wait 2");
		Assert.True(GameManager.instance.gameStartB);
		Assert.Equal(ScreenStates1.GamePlay, screen());
		Assert.True(MusicPlayer.instance.aS[0].isPlaying);
		Assert.Equal(1, count("plays GameBG"));
	}

	[Fact]
	public void touchesSteerTheTrainToTheirLaneAndSplitIt()
	{
		play();
		var train = PlayerManager.instance.transform;
		// hold left touches x 120, a quarter of the 480-wide screen; right touches x 360, and both
		// touches the two points.
		run("hold left 0.5");
		Assert.Equal(-2.7f, train.position.x);
		Assert.Equal(1, count("plays PlayerSwitchPosition"));
		run("hold both 0.5");
		Assert.Equal(0, train.position.x);
		Assert.True(PlayerTypeManager.instance.isSplitB());
		Assert.True(count("plays TrainSepration") > 0);
		run("hold right 0.5");
		Assert.Equal(2.7f, train.position.x);
		Assert.False(PlayerTypeManager.instance.isSplitB());
		run("wait 0.1");
		Assert.Equal(0, train.position.x);
	}

	[Fact]
	public void aTouchOnTheCentreCountsAsLeftAndTouchesOnBothHalvesSplit()
	{
		toMenu();
		// x 240 is exactly half the screen and counts as left; a second touch at 241 is on the
		// right half, which gives BOTH.
		Input.touches = new[] { new Touch { position = new Vector2(Screen.width / 2, 0) } };
		Engine.frame();
		Assert.Equal(Tap.LEFT, MyInput.instance.getTapType());
		Input.touches = new[] { new Touch { position = new Vector2(Screen.width / 2, 0) }, new Touch { position = new Vector2(Screen.width / 2 + 1, 0) } };
		Engine.frame();
		Assert.Equal(Tap.BOTH, MyInput.instance.getTapType());
		Input.touches = new Touch[0];
		Engine.frame();
		Assert.Equal(Tap.NULL, MyInput.instance.getTapType());
	}

	[Fact]
	public void passedObstaclesScoreAndEveryTenthRestsAndSpeedsUp()
	{
		prefs(tutorialDone);
		play();
		// Engine.checkTriggers skips disabled colliders, so obstacles pass the train without a
		// hit.
		PlayerManager.instance.GetComponent<Collider2D>().enabled = false;
		until(() => score() == 10, 120);
		// Child 2 of InGameScreen is ScoreLabel, after the pause and resume buttons.
		Assert.Equal("10", UIManager.instance.inGameScreenObj.transform.GetChild(2).GetComponent<UILabel>().text);
		Assert.Equal(9, GameManager.instance.initialSpeed);
		Assert.Equal(1, count("plays TenthObstaclePass"));
		// Nine single passes and one tenth pass make the ten points.
		Assert.Equal(9, count("plays SingleObstaclePass"));
		int spawned = count("Obstacle activated");
		// After the tenth point no new obstacle spawns for 3.9 s, and one does within 3 s more.
		run("wait 3.9");
		Assert.Equal(spawned, count("Obstacle activated"));
		run("wait 3");
		Assert.True(count("Obstacle activated") > spawned);
		Assert.Equal(9, BgParallax.instance.speed);
	}

	[Fact]
	public void aHitEndsTheRunAndTheScoresAreKept()
	{
		// Sets a best of 1, which the run will beat, and a total of 7, which the run's score adds
		// to.
		prefs(tutorialDone, "userBestScore\t1", "userTotalScore\t7");
		play();
		var train = PlayerManager.instance.GetComponent<Collider2D>();
		train.enabled = false;
		until(() => score() == 2, 30);
		train.enabled = true;
		// The collider is re-enabled once two points are scored, so the next obstacle hits.
		until(() => GameManager.instance.isPlayerOnBlast(), 30);
		Assert.True(PlayerManager.instance.blastObj.activeSelf);
		Assert.Equal(PlayerManager.instance.transform.position, PlayerManager.instance.blastObj.transform.position);
		Assert.Equal(1, count("plays TrainCollision"));
		// The game-over screen appears between 0.9 and 1.1 s after the blast.
		run("wait 0.9");
		Assert.NotEqual(ScreenStates1.GameOver, screen());
		run("wait 0.2");
		int final = score();
		Assert.Equal(ScreenStates1.GameOver, screen());
		// With timeScale 0, Time.deltaTime is 0 and Time.time stops, so a pending WaitForSeconds
		// never expires; the 2 s wait below checks that game over is not started again.
		Assert.Equal(0, Time.timeScale);
		Assert.Equal("" + final, GameOverManager.instance.currentScoreText.text);
		Assert.Equal("" + final, GameOverManager.instance.bestScoreText.text);
		run("wait 2");
		Assert.Equal(1, count("Start game over"));
		toMenu();
		run("click UIManager.startWelcomeScreen");
		Assert.Equal("" + final, AvtaarScreenManager.instance.bestScoreLabel.text);
		Assert.Equal("" + (7 + final), AvtaarScreenManager.instance.totalScoreLabel.text);
	}

	[Fact]
	public void aSplitTrainIsHitByABothObstacleOnceItJoins()
	{
		play();
		// Engine.start reseeds Random with 1, and without tutorialDone the tutorial scripts the
		// obstacles, so these timings meet the same obstacles on every run.
		run("hold right 3", "hold left 3", "hold both 1", "wait 2");
		Assert.True(GameManager.instance.isPlayerOnBlast());
	}

	[Fact]
	public void everyThirdGameOverShowsAnInterstitial()
	{
		prefs(tutorialDone);
		play();
		run("click UIManager.startGameOver", "click UIManager.startGameOver", "click UIManager.startGameOver");
		Assert.Equal(1, count("Interstitial_Ad_GameOver"));
	}

	[Fact]
	public void tutorialScriptsAnObstacleForEachHeldTouch()
	{
		play();
		Assert.True(TutorialManager.instance.isGameTutorialActive());
		// The tutorial plays at 10, while tests with the tutorial off see 8.
		Assert.Equal(10, GameManager.instance.initialSpeed);
		Assert.Equal("1", PlayerPrefs.GetString("gameRestartNo"));
		until(() => TutorialManager.instance.tapHoldRight.activeSelf, 2);
		Assert.False(TutorialManager.instance.tapHoldLeft.activeSelf);
		// Holding for 0.8 s spawns nothing yet; the first tutorial obstacle needs the longer hold
		// that follows.
		run("hold right 0.8");
		Assert.Equal(0, count("Obstacle activated"));
		run("hold right 2.2");
		Assert.Equal(1, count("Obstacle activated : 7"));
		Assert.Equal(1, score());
		until(() => TutorialManager.instance.tapHoldLeft.activeSelf, 2);
		run("hold left 3");
		Assert.Equal(1, count("Obstacle activated : 3"));
		Assert.Equal(2, score());
		run("hold both 3");
		Assert.Equal(1, count("Obstacle activated : 1"));
		Assert.Equal(3, score());
		run("wait 0.1");
		Assert.False(GameManager.instance.isPlayerOnBlast());
		Assert.False(TutorialManager.instance.isGameTutorialActive());
	}

	[Fact]
	public void theTutorialRunsOnTheFirstThreePlaysOnly()
	{
		prefs("gameRestartNo\t2");
		play();
		Assert.True(TutorialManager.instance.isGameTutorialActive());
		run("click UIManager.restartTheGame", "wait 0.1");
		Assert.False(TutorialManager.instance.isGameTutorialActive());
		Assert.Equal(8, GameManager.instance.initialSpeed);
		Assert.Equal("3", PlayerPrefs.GetString("gameRestartNo"));
	}

	[Fact]
	public void pauseStopsTimeAndMusicAndResumeRestartsThem()
	{
		prefs(tutorialDone);
		play();
		run("click UIManager.pauseTheGame");
		// Child 0 is one of the background copies; with time stopped it keeps its y.
		float y = BgParallax.instance.transform.GetChild(0).position.y;
		run("wait 1");
		Assert.Equal(y, BgParallax.instance.transform.GetChild(0).position.y);
		Assert.False(MusicPlayer.instance.aS[0].isPlaying);
		Assert.False(GameManager.instance.gameStartB);
		run("click UIManager.resumeTheGame", "wait 0.1");
		Assert.NotEqual(y, BgParallax.instance.transform.GetChild(0).position.y);
		Assert.True(MusicPlayer.instance.aS[0].isPlaying);
		Assert.True(GameManager.instance.gameStartB);
	}

	[Fact]
	public void backKeyFollowsTheScreen()
	{
		prefs(tutorialDone);
		play();
		run("key escape");
		Assert.Equal(ScreenStates1.GamePause, screen());
		Assert.Equal(0, Time.timeScale);
		run("key escape");
		Assert.Equal(ScreenStates1.GamePlay, screen());
		Assert.Equal(1, Time.timeScale);
		// Escape goes from game over to the menu, and from the train screen back to the menu,
		// dropping the PressRight choice. From the menu it quits.
		run("click UIManager.startGameOver", "key escape");
		Assert.Equal(ScreenStates1.Menu, screen());
		Assert.True(UIManager.instance.startMenuScreenObj.activeSelf);
		run("click UIManager.startWelcomeScreen", "click AvtaarScreenManager.PressRight", "key escape");
		Assert.Equal(ScreenStates1.Menu, screen());
		Assert.Equal(0, AvtaarScreenManager.avtaarNo);
		Assert.False(UIManager.instance.avtaarScreenObj.activeSelf);
		Assert.False(Engine.quit);
		run("key escape");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void gameOverRestartsOrGoesHome()
	{
		prefs(tutorialDone);
		play();
		run("click UIManager.startGameOver", "click UIManager.restartTheGame", "wait 0.1");
		Assert.True(GameManager.instance.gameStartB);
		Assert.Equal(1, Time.timeScale);
		Assert.False(UIManager.instance.gameOverScreenObj.activeSelf);
		run("click UIManager.startGameOver", "click UIManager.homeButtonPressed", "wait 0.1");
		Assert.False(GameManager.instance.gameStartB);
		Assert.True(UIManager.instance.startMenuScreenObj.activeSelf);
		Assert.Equal(ScreenStates1.Menu, screen());
	}

	[Fact]
	public void trainChoiceShowsEachTrainAndPlaysOnlyAnUnlockedOne()
	{
		toMenu();
		var avtaar = AvtaarScreenManager.instance;
		run("click UIManager.startWelcomeScreen");
		Assert.Equal(ScreenStates1.AvtaarScreen, screen());
		// With no name saved, the greeting ends in a space; the train names also carry a trailing
		// space.
		Assert.Equal("Welcome ", avtaar.welcomeUserNameLabel.text);
		Assert.Equal("0", avtaar.totalScoreLabel.text);
		Assert.Equal("Hennessy Blue ", avtaar.trainNameLabel.text);
		run("click AvtaarScreenManager.PressRight", "click AvtaarScreenManager.playPressedWelcome1");
		Assert.Equal("Royal Express ", avtaar.trainNameLabel.text);
		Assert.Equal("To unlock get a score of 100 or get total score of 500", avtaar.unlockTextLabel.text);
		Assert.False(UIManager.instance.startMenuScreenObj.activeSelf);
		run("click AvtaarScreenManager.PressRight", "click AvtaarScreenManager.PressRight");
		Assert.Equal(2, AvtaarScreenManager.avtaarNo);
		Assert.Equal("Moscow Queen ", avtaar.trainNameLabel.text);
		Assert.Equal("To unlock get a score of 200 or get total score of 1000", avtaar.unlockTextLabel.text);
		Assert.Equal(new[] { false, false, true }, avtaar.avtaarObj.Select(t => t.activeSelf));
		// Three lefts from train 2 end on train 0, which is unlocked, so play returns to the menu.
		run("click AvtaarScreenManager.PressLeft", "click AvtaarScreenManager.PressLeft", "click AvtaarScreenManager.PressLeft", "click AvtaarScreenManager.playPressedWelcome1");
		Assert.Equal(0, AvtaarScreenManager.avtaarNo);
		Assert.True(UIManager.instance.startMenuScreenObj.activeSelf);
	}

	[Fact]
	public void trainsUnlockAtTheirBestOrTotalScore()
	{
		// A best of 100 meets train 1's bar, but a total of 999 is one short of train 2's 1000.
		prefs("userBestScore\t100", "userTotalScore\t999");
		toMenu();
		var avtaar = AvtaarScreenManager.instance;
		run("click UIManager.startWelcomeScreen", "click AvtaarScreenManager.PressRight");
		Assert.Equal("", avtaar.unlockTextLabel.text);
		run("click AvtaarScreenManager.PressRight");
		Assert.NotEqual("", avtaar.unlockTextLabel.text);
		PlayerPrefs.SetString("userTotalScore", "1000");
		// checkAvtaarLock picks up the changed prefs without the screen being reopened.
		run("click AvtaarScreenManager.checkAvtaarLock");
		Assert.Equal("", avtaar.unlockTextLabel.text);
		PlayerPrefs.SetString("userBestScore", "99");
		// A total of 500 alone unlocks train 1, with the best now below 100.
		PlayerPrefs.SetString("userTotalScore", "500");
		run("click AvtaarScreenManager.PressLeft");
		Assert.Equal("", avtaar.unlockTextLabel.text);
		run("click AvtaarScreenManager.playPressedWelcome1");
		Assert.True(UIManager.instance.startMenuScreenObj.activeSelf);
		Assert.Equal(new[] { false, true, false }, StartManager.instance.playerOnMenu.Select(t => t.activeSelf));
	}

	[Fact]
	public void aNameIsCheckedSavedAndGreeted()
	{
		toMenu();
		var avtaar = AvtaarScreenManager.instance;
		// type with nothing after it sets an empty name, which is refused.
		run("click UIManager.startWelcomeScreen", "click AvtaarScreenManager.duringNameTyping", "type", "click AvtaarScreenManager.enterNameSubmitted");
		Assert.Equal("Please enter a valid name", avtaar.userNameStatusLabel.text);
		Assert.False(avtaar.checkIfUserExistsLocally());
		run("type Ada", "click AvtaarScreenManager.enterNameSubmitted", "click UIManager.startWelcomeScreen");
		Assert.Equal("Welcome Ada", avtaar.welcomeUserNameLabel.text);
		avtaar.saveGlobalUserDocIdLocally("doc");
		avtaar.saveFbScoreIdLocally("score");
		avtaar.saveAccessTokenLocally("token");
		// Engine.start reads the same PlayerPrefs file again, so the name and ids survive the
		// reload.
		toMenu();
		avtaar = AvtaarScreenManager.instance;
		run("click UIManager.startWelcomeScreen");
		Assert.Equal("Welcome Ada", avtaar.welcomeUserNameLabel.text);
		Assert.True(avtaar.checkIfUserExistsLocally());
		Assert.Equal("Ada", avtaar.getAvtaarName());
		Assert.Equal("doc", avtaar.getGlobalUserDocId());
		Assert.Equal("score", avtaar.getFbScoreId());
		Assert.Equal("token", avtaar.getAccessToken());
	}

	[Fact]
	public void soundOffSilencesMusicAndEffects()
	{
		prefs(tutorialDone);
		play();
		// Convert.ChangeType turns the text false into the method's bool parameter.
		run("click Prefences.setSound false");
		int clips = count(" plays ");
		run("hold left 0.2", "click UIManager.pauseTheGame", "click UIManager.resumeTheGame");
		Assert.Equal(clips, count(" plays "));
		Assert.False(MusicPlayer.instance.aS[0].isPlaying);
		toMenu();
		Assert.False(Prefences.instance.IsSoundActive());
	}

	[Fact]
	public void theBackgroundCopiesScrollAndWrapAboveEachOther()
	{
		toMenu();
		run("wait 5");
		var background = BgParallax.instance.transform;
		// Three copies, each 10 apart, which is the height of the Background sprite.
		var ys = Enumerable.Range(0, background.childCount).Select(i => background.GetChild(i).position.y).OrderBy(y => y).ToArray();
		Assert.Equal(3, ys.Length);
		Assert.InRange(ys[0], -10.2f, 0);
		Assert.InRange(ys[1] - ys[0], 9.8f, 10.2f);
		Assert.InRange(ys[2] - ys[1], 9.8f, 10.2f);
	}

	[Fact]
	public void camerasGetTheOffCentreProjectionAndTheViewport()
	{
		toMenu();
		var m = Camera.main.projectionMatrix;
		// These are the values worked out beside the camera settings in Scenes.game.
		Assert.Equal(1f, m[0, 0], 4);
		Assert.Equal(0.6f, m[1, 1], 4);
		Assert.Equal(0.2f, m[1, 2], 4);
		Assert.Equal(-1000.3f / 999.7f, m[2, 2], 4);
		Assert.Equal(-1f, m[3, 2]);
		var viewport = (UIViewport)UnityEngine.Object.FindObjectOfType(typeof(UIViewport));
		Assert.Equal(new Rect(0.25f, 0.25f, 0.5f, 0.5f), viewport.GetComponent<Camera>().rect);
		Assert.Equal(0.5f, viewport.GetComponent<Camera>().orthographicSize);
	}

	[Fact]
	public void removeAdsIsAnsweredUnpaidAndTheAdsStay()
	{
		toMenu();
		// RemoveAds reaches both purchase stubs, and each answers unpaid.
		run("click UIManager.RemoveAds", "click UIManager.startMenu");
		Assert.Equal(1, count("not made: unpaid"));
		Assert.Equal(1, count("RemoveAds: not paid"));
		Assert.Equal(2, count("FetchAdHead float-1823"));
	}

	[Fact]
	public void moreGamesAndRatingAskTheirPlugIns()
	{
		toMenu();
		run("click UIManager.StartMoreGames", "click UIManager.startRating");
		Assert.Equal(1, count("[Neocortex] showMoreAppsG"));
		Assert.Equal(1, count("[UniRate]"));
	}

	[Fact]
	public void leaderboardBackReturnsToTheMenu()
	{
		toMenu();
		run("click UIManager.startWelcomeScreen", "click UIManager.backPressedInLeaderBoard");
		Assert.True(UIManager.instance.startMenuScreenObj.activeSelf);
		Assert.False(UIManager.instance.avtaarScreenObj.activeSelf);
		Assert.Equal(ScreenStates1.Menu, screen());
	}
}
