// The start's scenes, built in code with the objects and fields that the scripts use, set as the
// inspector would set them; the art is blank placeholders.
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// Must run before Engine.start, which looks its scene number up in Engine.scenes;
	/// Application.LoadLevel queues the same indexes, 0 and 1, for the end of a frame.
	/// </summary>
	public static void register()
	{
		// Only the builders are stored here. Engine.load runs one with its loading flag set, so no
		// Awake fires until the whole scene exists and every field below is filled.
		Engine.scenes[0] = splash;
		Engine.scenes[1] = game;
	}

	/// <summary>Scene 0: the splash, the ad SDK's object and the music player, which lives on.</summary>
	static void splash()
	{
		obj("Splash").AddComponent<SplashLoading>();
		obj("Neocortex").AddComponent<NeocortexData.Neocortex>();
		obj("MusicPlayer").AddComponent<MusicPlayer>().GameBG = clip("GameBG");
	}

	/// <summary>Scene 1: the screens, the managers, the player, the obstacles, the background and the cameras.</summary>
	static void game()
	{
		obj("BackButton").AddComponent<BackButton>();

		var gameOver = obj("GameOverScreen");
		var gameOverManager = gameOver.AddComponent<GameOverManager>();
		gameOverManager.currentScoreText = label("YourScore", gameOver);
		gameOverManager.bestScoreText = label("BestScore", gameOver);

		var inGame = obj("InGameScreen");
		var pause = obj("PauseButton", inGame);
		var resume = obj("ResumeButton", inGame);
		// This is the third child of InGameScreen, after PauseButton and ResumeButton, so
		// GetChild(2) finds it, as a test does; a child added earlier would shift that index.
		label("ScoreLabel", inGame);

		var menu = obj("MenuScreen");
		var avtaarScreen = obj("AvtaarScreen");
		// Builds three children named Train1 to Train3, one for each avtaarNo from 0 to 2; the
		// menu and the player get the same shape.
		var avtaarTrains = trains(obj("AvtaarTrains", avtaarScreen));
		obj("WelcomeBG", avtaarScreen);

		var managers = obj("Managers");
		managers.AddComponent<Prefences>();
		var gameManager = managers.AddComponent<GameManager>();
		// A test reads these back: with the tutorial off, play starts at 8, and ten passed
		// obstacles raise it by incrementalSpeed to 9.
		gameManager.initialSpeed = 8;
		gameManager.incrementalSpeed = 1;
		gameManager.limitSpeed = 20;
		managers.AddComponent<SoundManager>();
		var sfx = managers.AddComponent<SfxPlayer>();
		sfx.trainSepration = clip("TrainSepration");
		sfx.playerSwitchPosition = clip("PlayerSwitchPosition");
		sfx.trainCollision = clip("TrainCollision");
		sfx.touch = clip("Touch");
		sfx.singleObstaclePass = clip("SingleObstaclePass");
		sfx.tenthObstaclePass = clip("TenthObstaclePass");
		managers.AddComponent<MyInput>();
		var tutorial = managers.AddComponent<TutorialManager>();
		// Built inactive, so Engine.wake skips them until a later SetActive(true) wakes them.
		tutorial.tapHoldLeft = obj("TapHoldLeft", null, 0, 0, false);
		tutorial.tapHoldRight = obj("TapHoldRight", null, 0, 0, false);
		var playerTypes = managers.AddComponent<PlayerTypeManager>();

		var avtaar = managers.AddComponent<AvtaarScreenManager>();
		avtaar.avtaarObj = avtaarTrains;
		avtaar.commonDataObj = obj("CommonData");
		avtaar.unPlayObj = obj("UnPlay", avtaarScreen);
		avtaar.lockedImg = obj("Locked", avtaarScreen);
		avtaar.enterNameLabel = label("EnterName", avtaarScreen);
		avtaar.userNameStatusLabel = label("UserNameStatus", avtaarScreen);
		avtaar.bestScoreLabel = label("WelcomeBestScore", avtaarScreen);
		avtaar.totalScoreLabel = label("WelcomeTotalScore", avtaarScreen);
		avtaar.unlockTextLabel = label("UnlockText", avtaarScreen);
		avtaar.welcomeUserNameLabel = label("WelcomeUserName", avtaarScreen);
		avtaar.trainNameLabel = label("TrainName", avtaarScreen);

		var ui = managers.AddComponent<UIManager>();
		ui.gameOverScreenObj = gameOver;
		ui.inGameScreenObj = inGame;
		ui.startMenuScreenObj = menu;
		ui.avtaarScreenObj = avtaarScreen;
		ui.gamePause = pause;
		ui.gameResume = resume;

		var start = managers.AddComponent<StartManager>();
		start.logo = anchored("Logo", menu, 3);
		start.tapToPlay = anchored("TapToPlay", menu, -2);
		start.leaderboard = anchored("Leaderboard", menu, 0);
		start.bestScore = anchored("BestScore", menu, 1);
		// A separate anchored object at the same height as BestScore. It carries the UILabel that
		// shows the saved best score on the menu.
		start.bestScoreLabel = anchored("BestScoreLabel", menu, 1).AddComponent<UILabel>();
		start.more = anchored("More", menu, 0);
		start.avtaar = anchored("Avtaar", menu, 0);
		start.removeAds = anchored("RemoveAds", menu, 0);
		start.greenLight = obj("GreenLight", menu);
		start.redLight = obj("RedLight", menu);
		start.bridge = obj("Bridge", menu);
		start.transparent_nativead = obj("NativeAd", menu);
		start.playerOnMenu = trains(obj("MenuTrains", menu));

		var player = obj("Player", null, 0, -3.5f);
		player.AddComponent<PlayerManager>().blastObj = obj("Blast", null, 0, 0, false);
		player.AddComponent<ControlMovement>();
		player.AddComponent<Animation>();
		player.AddComponent<SpriteRenderer>().sprite = sprite("Train", 1.5f, 3);
		// The box matches the 1.5 by 3 sprite. The Rigidbody2D on the next line is what lets
		// Engine.checkTriggers pair this collider with the obstacles, which have none.
		player.AddComponent<Collider2D>().size = new Vector2(1.5f, 3);
		player.AddComponent<Rigidbody2D>();
		playerTypes.avtaars = trains(player);

		var background = obj("Background");
		background.AddComponent<SpriteRenderer>().sprite = sprite("Background", 6, 10);
		background.AddComponent<BgParallax>();

		// The tutorial spawns 7, 3 and 1: two centre obstacles, then one that a split train passes.
		var obstacles = obj("ObstacleManager");
		obstacles.AddComponent<ObstacleManager>();
		foreach (var name in new[] { "Clouds1", "BothSmall", "Obstacle1", "Barrier1", "Obstacle2", "BothLarge", "Clouds2", "Barrier2", "Obstacle3", "BothLargeBroken", "Barrier3", "Barrier4", "Barrier5", "Barrier6" })
		{
			var obstacle = obj(name, obstacles);
			obstacle.AddComponent<Obstacles>();
			// With no Rigidbody2D here, two obstacles never trigger each other; only a pair that
			// includes the player does.
			obstacle.AddComponent<Collider2D>().size = new Vector2(1.5f, 1.5f);
		}

		var mainCamera = obj("MainCamera");
		// Ten units in front of the world at z 0, so WorldToScreenPoint gives such objects a depth
		// of 10.
		mainCamera.transform.position = new Vector3(0, 0, -10);
		mainCamera.AddComponent<Camera>();
		var size = mainCamera.AddComponent<SetCameraSize>();
		// A test reads the projection back from these values: 2*0.3/(0.3+0.3) = 1 at [0,0],
		// 2*0.3/(0.6+0.4) = 0.6 at [1,1], (0.6-0.4)/1 = 0.2 at [1,2], and -(1000+0.3)/(1000-0.3)
		// at [2,2].
		size.left = -0.3f;
		size.right = 0.3f;
		size.top = 0.6f;
		size.bottom = -0.4f;
		size.near = 0.3f;
		size.far = 1000;
		var viewportCamera = obj("ViewportCamera");
		viewportCamera.AddComponent<Camera>();
		var viewport = viewportCamera.AddComponent<UIViewport>();
		// MainCamera is made first, so Camera.main is that camera. Through its WorldToScreenPoint
		// (size 5, on a 480 by 800 screen) these corners land at x 120 and 360 and at y 600 and
		// 200. That is a quarter to three quarters each way, which gives the 0.25, 0.25, 0.5, 0.5
		// rect the tests expect.
		viewport.topLeft = obj("ViewportTopLeft", null, -1.5f, 2.5f).transform;
		viewport.bottomRight = obj("ViewportBottomRight", null, 1.5f, -2.5f).transform;
	}

	static GameObject obj(string name, GameObject parent = null, float x = 0, float y = 0, bool active = true)
	{
		var gameObject = new GameObject(name);
		// A null parent leaves a root object. Engine.load destroys only roots that are not kept,
		// and destroy takes their children with them.
		gameObject.transform.parent = parent?.transform;
		gameObject.transform.position = new Vector2(x, y);
		// With active false, nothing is woken now, and components added later stay asleep too,
		// until SetActive(true).
		gameObject.SetActive(active);
		return gameObject;
	}

	static GameObject anchored(string name, GameObject parent, float y)
	{
		var gameObject = obj(name, parent, 0, y);
		gameObject.AddComponent<UIAnchor>();
		return gameObject;
	}

	static UILabel label(string name, GameObject parent) { return obj(name, parent).AddComponent<UILabel>(); }

	static GameObject[] trains(GameObject parent)
	{
		return new[] { obj("Train1", parent), obj("Train2", parent), obj("Train3", parent) };
	}

	static AudioClip clip(string name) { return new AudioClip { name = name }; }

	static Sprite sprite(string name, float width, float height) { return new Sprite { name = name, size = new Vector2(width, height) }; }
}
