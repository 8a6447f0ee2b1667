/*
 * Decides whether the tutorial runs by counting started games in PlayerPrefs under gameRestartNo,
 * and shows or hides two tap-hold hint objects placed to the left and right near the bottom.
 * ObstacleManager reads isGameTutorialActive to switch into tutorial spawning, calls showTutorial
 * with the current score, and turns the tutorial off after its third step.
 */
using UnityEngine;

public class TutorialManager : MonoBehaviour {

	public static TutorialManager instance;
	public GameObject tapHoldLeft;
	public GameObject tapHoldRight;
	
	private bool activateTutorial;
	private float tapPositionX =1.5f;
	private float tapPositionY =-2f;
	
	void Awake(){
		instance = this;
	}
	
	void Start () {
		tapHoldLeft.transform.position = new Vector2 (-tapPositionX, tapPositionY);
		tapHoldRight.transform.position = new Vector2 (tapPositionX, tapPositionY);
	}
	
	public void checkTutorialToActivate(){
		int gamePlayedCounter = checkNumberOfTimeGameRestart ();
		Debug.Log ("Game Played Counter - - - -- - - - -------------------   " + gamePlayedCounter);
		// Stored counts 0, 1 and 2 run the tutorial at a base speed of 10, and each one adds to
		// the count, so from the fourth game on the tutorial stays off.
		if (gamePlayedCounter < 3) {
			activateGameTutorial (true);
			GameManager.instance.updateInitialSpeed(10);
			gamePlayedCounter ++;
			updateNoOfTimeGameRestarted(gamePlayedCounter.ToString ());
		} else {
			activateGameTutorial(false);
		}
	}
	
	public int checkNumberOfTimeGameRestart(){
		// A missing key comes back as an empty string, so "0" is stored before parsing; a stored
		// value that is not a number would make int.Parse throw.
		if(PlayerPrefs.GetString("gameRestartNo") == null || PlayerPrefs.GetString("gameRestartNo").Length == 0){
			PlayerPrefs.SetString("gameRestartNo","0");
		}
		return int.Parse(PlayerPrefs.GetString ("gameRestartNo"));
	}
	
	public void updateNoOfTimeGameRestarted(string no){
		PlayerPrefs.SetString("gameRestartNo", no);
	}
	
	public void showTutorial(int no){
		// Clearing first leaves only the hints for this score: RIGHT at 0, LEFT at 1, both at 2,
		// and none for any other score.
		hideHoldTap ();
		switch (no) {
		case 0:
			displayRightTap();
			break;
			
		case 1:
			displayLeftTap();
			break;
			
		case 2:
			displayLeftTap();
			displayRightTap();
			break;
		}
	}
	
	public void displayLeftTap(){
		tapHoldLeft.SetActive (true);
	}
	
	public void displayRightTap(){
		tapHoldRight.SetActive (true);
	}
	
	public void hideHoldTap(){
		tapHoldLeft.SetActive (false);
		tapHoldRight.SetActive (false);
	}
	
	/// <summary>
	/// Both hints are hidden whenever the mode is set, in either direction.
	/// </summary>
	public void activateGameTutorial(bool value){
		activateTutorial = value;
		hideHoldTap ();
	}
	
	public bool isGameTutorialActive(){
		return activateTutorial;
	}
}
