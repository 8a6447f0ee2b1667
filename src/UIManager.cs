/*
 * Switches the game between its screens: start menu, character select and welcome, gameplay, pause
 * and game over. Each entry method sets the back-button state, shows one screen object and hides
 * the others, starts or stops music, and reports the ad placement to the ad SDK. Time.timeScale
 * carries the pause: game over and pause set it to 0, menu and restart set it to 1, and resume
 * restores the saved value. The static GameManager.gameOverB survives the scene reload in
 * restartTheGame and homeButtonPressed and tells Start whether to open the menu or go straight
 * into play.
 */
using UnityEngine;
using GreedyGame.Runtime.Common;

public class UIManager : MonoBehaviour {

	public static UIManager instance;
	public GameObject gameOverScreenObj;
	public GameObject inGameScreenObj;
	public GameObject startMenuScreenObj;
	public GameObject avtaarScreenObj;
	public GameObject gamePause;
	public GameObject gameResume;
	private static int counter;
	
	private GameObject welcomeAvtaarBGObj;
	private UILabel inGameScoreText;
	private float savedTimeScale;
	
	void Awake() {
		instance = this;
		
		// Relies on hierarchy order: child 2 of the in-game screen must carry the score UILabel,
		// and child 1 of the select screen is the welcome background.
		inGameScoreText = inGameScreenObj.transform.GetChild (2).gameObject.GetComponent<UILabel> ();
		
		welcomeAvtaarBGObj = avtaarScreenObj.transform.GetChild (1).gameObject;
		
		gameOverScreenObj.SetActive (false);
		inGameScreenObj.SetActive (false);
		startMenuScreenObj.SetActive (false);
		gamePause.SetActive (false);
		gameResume.SetActive (false);
		// Needs AvtaarScreenManager.instance to be assigned already, in that class's Awake, before
		// this line runs.
		AvtaarScreenManager.instance.getCommonDataObj ().SetActive (false);
	}
	
	void Start() {
		// The value is false after homeButtonPressed, which opens the menu, and true after
		// restartTheGame, which starts play directly.
		if (GameManager.gameOverB == false) {
			startMenu ();
		} else {
			startGamePlay ();
			GreedyAdManager.Instance.RemoveAllAdHead ();
			GreedyAdManager.Instance.FetchAdHead ("float-1824");
		}
	}

	public void activateLoading() {
	}

	public void deActivateLoading() {
	}
	
	public void updateScoreText(int scoreNo) {
		inGameScoreText.text = scoreNo+"";
		inGameScoreText.SetDirty ();
	}
	public void RemoveAds()
    {
		Debug.Log("Remove Ads clicked");
		Prime31.GoogleIAB.purchaseProduct ("com.nordaro.trainrush.removead");
		NeocortexData.Neocortex.RemoveAds ();
    }

	public void startWelcomeScreen() {
		BackButton.instance.CurrentScreen = ScreenStates1.AvtaarScreen;
		Debug.Log ("Start welcome true : ");
		deActivateLoading ();
		avtaarScreenObj.SetActive (true);
		AvtaarScreenManager.instance.getCommonDataObj ().SetActive (true);
		startMenuScreenObj.SetActive (false);
		welcomeAvtaarBGObj.SetActive (true);
		AvtaarScreenManager.instance.updateWelcomeScreen ();
	}
	
	public void startGamePlay() {
		TutorialManager.instance.checkTutorialToActivate ();
		Debug.Log ("Start game play : ");
		NeocortexData.Neocortex.onPlayingG (NeocortexData.Neocortex.AdPlacement.Play_In_Game);
		BackButton.instance.CurrentScreen = ScreenStates1.GamePlay;
		SoundManager.instance.playGameBGSound ();
		PlayerTypeManager.instance.deactivateAllExceptOne ();
		startMenuScreenObj.SetActive (false);
		gameOverScreenObj.SetActive (false);
		welcomeAvtaarBGObj.SetActive (false);
		inGameScreenObj.SetActive (true);
		gamePause.SetActive (true);
		GameManager.instance.gameStartB = true;
	}
	
	public void startGameOver() {
		BackButton.instance.CurrentScreen = ScreenStates1.GameOver;
		Debug.Log ("Start game over : ");
		// The static counter survives scene reloads, so the interstitial fires on every third game
		// over across restarts: the 3rd, the 6th, the 9th and so on.
		counter++;
		if (counter % 3 == 0) {
			NeocortexData.Neocortex.onGameoverG (NeocortexData.Neocortex.AdPlacement.Interstitial_Ad_GameOver);		
		}
		PlayerManager.instance.resetPlayerAnimation ();
		SoundManager.instance.stopGameBGSound ();
		// Freezes time-scaled gameplay while the game-over screen is up; restartTheGame or
		// startMenu set the scale back to 1.
		Time.timeScale = 0.0f;
		inGameScreenObj.SetActive (false);
		startMenuScreenObj.SetActive (false);
		avtaarScreenObj.SetActive (false);
		gameOverScreenObj.SetActive (true);
		GameOverManager.instance.updateYourScoreText ();
		GameOverManager.instance.updateBestScoreText ();
		GameManager.gameOverB = true;
	}

	public void pauseTheGame() {
		BackButton.instance.CurrentScreen = ScreenStates1.GamePause;
		Debug.Log ("Start game pause : ");
		NeocortexData.Neocortex.onPauseMenuG (NeocortexData.Neocortex.AdPlacement.Travel_Inter);		
		SoundManager.instance.stopGameBGSound ();
		GameManager.instance.gameStartB = false;
		// Saved so that resume returns to the scale in use at pause rather than forcing 1.
		savedTimeScale = Time.timeScale;
		Time.timeScale = 0.0f;
		gamePause.SetActive (false);
		gameResume.SetActive (true);
	}

	public void resumeTheGame() {
		BackButton.instance.CurrentScreen = ScreenStates1.GamePlay;
		Debug.Log ("Start game resume : ");
		NeocortexData.Neocortex.onPlayingG (NeocortexData.Neocortex.AdPlacement.Play_In_Game);		
		SoundManager.instance.playGameBGSound ();
		GameManager.instance.gameStartB = true;
		gamePause.SetActive (true);
		gameResume.SetActive (false);
		Time.timeScale = savedTimeScale;
	}

	public void StartMoreGames(){
		NeocortexData.Neocortex.showMoreAppsG ();
	}
	
	public void restartTheGame() {
		BackButton.instance.CurrentScreen = ScreenStates1.GamePlay;
		Time.timeScale = 1.0f;
		gameOverScreenObj.SetActive (false);
		inGameScreenObj.SetActive (true);
		// Set true so that Start in the reloaded scene skips the menu and begins play.
		GameManager.gameOverB = true;
		Application.LoadLevel (1);
	}

	public void homeButtonPressed() {
		GameManager.gameOverB = false;
		Application.LoadLevel (1);
	}

	public void startMenu() {
		Debug.Log ("go to main menu ");
		NeocortexData.Neocortex.onMainMenuG (NeocortexData.Neocortex.AdPlacement.Travel_Main_Menu);		
		// Sets which menu model is shown from the current selection before the menu screen becomes
		// visible.
		StartManager.instance.deactivateAllExceptOne ();
		BackButton.instance.CurrentScreen = ScreenStates1.Menu;
		Time.timeScale = 1.0f;
		gameOverScreenObj.SetActive (false);
		avtaarScreenObj.SetActive (false);
		startMenuScreenObj.SetActive (true);
		StartManager.instance.updateBestScore ();
		GreedyAdManager.Instance.RemoveAllAdHead ();
		GreedyAdManager.Instance.FetchAdHead ("float-1823");
	}
	
	public void Update() {
	}
	
	public void backFromAvtaarToMenu() {
		// Only resets the selection to the first character; the screen change itself is not made
		// here.
		AvtaarScreenManager.avtaarNo = 0;
	}

	public void startRating() {
		UniRate.Instance.RateIfNetworkAvailable ();
	}
	public void GLeaderBoardPressedInMenu() {
	}

	public void backPressedInLeaderBoard() {
		startMenu ();
	}
}
