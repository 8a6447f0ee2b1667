/*
 * Runs the character-select and welcome screens. The player steps through three characters with
 * the left and right buttons, and only the selected one in avtaarObj is shown. checkAvtaarLock
 * uses GameManager's best and total scores to decide whether that character may be played. The
 * selected index lives in the static avtaarNo, which other screens read and reset, and lockB holds
 * one unlock flag per character that only checkAvtaarLock changes. Name entry, the welcome labels
 * and starting play each call checkAvtaarLock first, so they act on a fresh lock state. The
 * player's name, several ids and a token persist through PlayerPrefs string keys.
 */
using System.Collections;
using UnityEngine;

public class AvtaarScreenManager : MonoBehaviour {
	/// <summary>
	/// Singleton reference assigned in Awake; other managers reach this screen through it.
	/// </summary>
	public static AvtaarScreenManager instance;

	public GameObject[] avtaarObj;
	public GameObject commonDataObj;
	public GameObject unPlayObj;
	public UILabel enterNameLabel;
	public UILabel userNameStatusLabel;
	public UILabel bestScoreLabel;
	public UILabel totalScoreLabel;
	private string avtaarName;
	private string docId;
	public bool userCheckFinishB;
	private bool processingB;
	private bool showWelcomeScreenB;
	/// <summary>
	/// Static, so StartManager and UIManager read and reset it without a reference, and it keeps
	/// its value when a scene reloads; PressLeft and PressRight keep it between 0 and 2.
	/// </summary>
	public static int avtaarNo;
	public GameObject lockedImg;
	public UILabel unlockTextLabel;
	public UILabel welcomeUserNameLabel;
	public UILabel trainNameLabel;
	NeocortexData.Neocortex ncObj;
	/// <summary>
	/// One flag per character, where true means locked; it is indexed by avtaarNo, so avtaarNo must
	/// stay below 3.
	/// </summary>
	private bool[] lockB = new bool[3];
	
	void Awake() {
		instance = this;
		Debug.Log ("[MY] before calling getInstance in Awake");
		ncObj = NeocortexData.Neocortex.getInstance ();
	}
	
	void Start() {
		// Every character starts locked until checkAvtaarLock has evaluated it.
		for (int i = 0 ; i < 3 ; ++i) {
			lockB [i] = true;
		}
		Debug.Log ("All Avtaars lock initally  -- - - --  ");
	}
	
	void Update() {
		
	}

	public void setAvtaarNo(int no) {
		avtaarNo = no;
	}

	public int getAvtaarNo() {
		return avtaarNo;
	}

	public GameObject getCommonDataObj() {
		return commonDataObj;
	}

	/// <summary>
	/// Sets the lock flag, labels, lock image and play blocker for the current avtaarNo. Character
	/// 0 is always free; 1 unlocks at a best score of 100 or a total of 500, and 2 at 200 or 1000,
	/// either condition being enough. For example, best 150 and total 300 unlocks character 1 but
	/// leaves 2 locked. The scores arrive as strings and go through int.Parse, which throws if they
	/// are not numeric. An avtaarNo outside 0 to 2 matches no case and only refreshes the labels
	/// and visibility.
	/// </summary>
	public void checkAvtaarLock() {
		switch (avtaarNo) {
			case 0:
				unPlayObj.SetActive(false);
				lockB [avtaarNo] = false;
				unlockTextLabel.text = string.Empty;
				trainNameLabel.text = "Hennessy Blue ";
				lockedImg.SetActive(false);
				break;
			case 1:
				{
					trainNameLabel.text = "Royal Express ";
					Debug.Log ("parse Int -- - -- - -  " + int.Parse (GameManager.instance.getBestScore ()));
					if (int.Parse (GameManager.instance.getBestScore ()) >= 100 || int.Parse (GameManager.instance.getTotalScore ()) >= 500) {
						unlockTextLabel.text = string.Empty;
						lockB [avtaarNo] = false;
						lockedImg.SetActive (false);
						unPlayObj.SetActive(false);
						Debug.Log ("UNLOCK CHARACTER 2 - - - -- - - - ");
					} else {
						unPlayObj.SetActive(true);
						lockB [avtaarNo] = true;
						lockedImg.SetActive (true);
						unlockTextLabel.text = "To unlock get a score of 100 or get total score of 500";
					}
				}
				break;
			case 2:
				{
					unPlayObj.SetActive(true);
					trainNameLabel.text = "Moscow Queen ";
					Debug.Log ("parse Int -- - -- - -  " + int.Parse (GameManager.instance.getBestScore ()));
					if (int.Parse (GameManager.instance.getBestScore ()) >= 200 || int.Parse (GameManager.instance.getTotalScore ()) >= 1000) {
						unlockTextLabel.text = string.Empty;
						lockB [avtaarNo] = false;
						lockedImg.SetActive (false);
						unPlayObj.SetActive(false);
					} else {
						unPlayObj.SetActive(true);
						lockB [avtaarNo] = true;
						lockedImg.SetActive (true);
						unlockTextLabel.text = "To unlock get a score of 200 or get total score of 1000";
					}
				}
				break;
		}
		// Ends by showing only the selected model, so callers need not do it themselves.
		trainNameLabel.SetDirty ();
		unlockTextLabel.SetDirty ();

		disableAllAvtaarExceptOne ();
	}

	public void PressRight() {
		// The upper bound 2 matches the three entries of lockB; the left button stops at 0 in the
		// same way.
		if (avtaarNo < 2) {
			avtaarNo++;
			disableAllAvtaarExceptOne();
			checkAvtaarLock();
		}
	}

	public void disableAllAvtaarExceptOne() {
		// Walks the whole array so only the model at avtaarNo stays active; avtaarObj needs an
		// entry at that index for anything to show.
		for (int i = 0; i < avtaarObj.Length; i++) {
			if(i != avtaarNo) {
				avtaarObj[i].SetActive(false);
			}
			else {
				avtaarObj[i].SetActive(true);
			}
		}
	}

	public void PressLeft() {
		if (avtaarNo > 0) {
			avtaarNo--;
			disableAllAvtaarExceptOne();
			checkAvtaarLock();
		}
	}

	public void duringNameTyping() {
		// Clearing the status before the keyboard opens removes any earlier error message.
		processingB = false;
		updateUserNameStatus (string.Empty);
		TouchScreenKeyboard.Open(string.Empty);
	}

	/// <summary>
	/// An empty name only shows an error. Otherwise the lock is re-checked, and nothing further
	/// happens on a locked character. On an unlocked one the name is copied and the status label
	/// cleared, so userNameCheckFinish then finds the empty status and saves the name.
	/// </summary>
	public void enterNameSubmitted() {
		processingB = true;
		Debug.Log (" text ::::: "+enterNameLabel.text);
		if (enterNameLabel.text.Length == 0) {
			updateUserNameStatus("Please enter a valid name");
		}
		else {
			checkAvtaarLock();
			if(lockB[avtaarNo] == false) {
				avtaarName = enterNameLabel.text;
				userNameStatusLabel.text = string.Empty;
				userNameStatusLabel.SetDirty();
				UIManager.instance.activateLoading();
				userNameCheckFinish();
			}
		}
	}

	public string getAvtaarName() {
		return avtaarName;
	}

	/// <summary>
	/// These getters read the PlayerPrefs keys written by the matching save methods below;
	/// GetString returns an empty string for a key that was never set.
	/// </summary>
	public string getGlobalUserDocId() {
		Debug.Log ("Global Id ::   " + PlayerPrefs.GetString ("globalUserdocIdlocally"));
		if ((PlayerPrefs.GetString ("globalUserdocIdlocally") != null) || (PlayerPrefs.GetString ("globalUserdocIdlocally").Length != 0)) {
			return PlayerPrefs.GetString ("globalUserdocIdlocally");
		}
		return string.Empty;
	}

	public string getFbScoreId() {
		Debug.Log (" fb score Id ---------------- ******************  " + PlayerPrefs.GetString ("fbScoreIdlocally"));
		if ((PlayerPrefs.GetString ("fbScoreIdlocally") != null) || (PlayerPrefs.GetString ("fbScoreIdlocally").Length != 0)) {
			return PlayerPrefs.GetString ("fbScoreIdlocally");
		}
		return string.Empty;
	}

	public string getAccessToken() {
		Debug.Log ("Get local fb token -- -- -  ");
		if ((PlayerPrefs.GetString ("fbAccessToken") != null) || (PlayerPrefs.GetString ("fbAccessToken").Length != 0)) {
			return PlayerPrefs.GetString ("fbAccessToken");
		}
		return string.Empty;
	}

	public string getUserName() {
		Debug.Log ("get local user name :::  " + PlayerPrefs.GetString ("usernamelocal"));
		if ((PlayerPrefs.GetString ("usernamelocal") != null) || (PlayerPrefs.GetString ("usernamelocal").Length != 0)) {
			return PlayerPrefs.GetString ("usernamelocal");
		}
		return string.Empty;
	}
	
	/// <summary>
	/// Re-checks the lock, then copies the stored user name and both score strings into the welcome
	/// labels.
	/// </summary>
	public void updateWelcomeScreen() {
		checkAvtaarLock ();
		welcomeUserNameLabel.text = "Welcome " + getUserName ();
		welcomeUserNameLabel.SetDirty ();
		bestScoreLabel.text = GameManager.instance.getBestScore ();
		bestScoreLabel.SetDirty ();
		totalScoreLabel.text = GameManager.instance.getTotalScore ();
		totalScoreLabel.SetDirty ();
	}
	
	public void updateUserNameStatus(string text) {
		userNameStatusLabel.text = text;
		userNameStatusLabel.SetDirty ();
	}
	
	public void userNameCheckFinish() {
		// Proceeds only while the status label is empty, which enterNameSubmitted has just
		// ensured; a visible error message stops the save.
		if(userNameStatusLabel.text.Equals(string.Empty)) {
			updateUserNameStatus("Please Wait !!!!");
			userCheckFinishB = true;
			Debug.Log("Save User Locally n Globally ");
			saveUserLocally();
			
		}
	}
	
	public void playPressedWelcome() {
	}

	/// <summary>
	/// Only an unlocked character leads on to the start menu; a locked one leaves the select screen
	/// showing the unlock hint set by checkAvtaarLock.
	/// </summary>
	public void playPressedWelcome1() {
		checkAvtaarLock ();
		Debug.Log("LOCK ND AVTAAR NUMBER  - - - - -- - -  "+avtaarNo + "  - --   " + lockB[avtaarNo]);
		if (lockB [avtaarNo] == false) {
			UIManager.instance.startMenu ();
		} 
	}
	
	public IEnumerator doPlayPressedWelcome() {
		// Waits one frame, then polls the HTTP flag every half second and ends as soon as it
		// reports done.
		yield return 0;
		while(true) {
			bool isLoaded = ncObj.isHttpDone();
			if(isLoaded){
				break;
			}
			yield return new WaitForSeconds(0.5f);
		}
	}
	
	/// <summary>
	/// Besides answering, loads the stored name into avtaarName so getAvtaarName returns it without
	/// the player typing it again.
	/// </summary>
	public bool checkIfUserExistsLocally() {
		if (PlayerPrefs.GetString ("usernamelocal") == null || PlayerPrefs.GetString ("usernamelocal").Length == 0) {
			Debug.Log ("User does not exits locally ::: ");
			return false;
		}
		else {
			Debug.Log ("else case " + PlayerPrefs.GetString ("usernamelocal"));
			avtaarName = PlayerPrefs.GetString ("usernamelocal");
			Debug.Log ("User exits locally ::: ");
			return true;
		}
	}
	
	public void saveUserLocally() {
		Debug.Log ("User Name saved locally ");
		// Saves whatever avtaarName holds, so it must be set first, as enterNameSubmitted and
		// checkIfUserExistsLocally do.
		PlayerPrefs.SetString ("usernamelocal", avtaarName);
		Debug.Log ("User Name saved locally " + PlayerPrefs.GetString("usernamelocal"));
	}

	public void saveGlobalUserDocIdLocally(string scoreId) {
		Debug.Log ("Global User Id Saved Locally ");
		PlayerPrefs.SetString ("globalUserdocIdlocally", scoreId);
		Debug.Log ("Global User Id Saved Locally " + PlayerPrefs.GetString("globalUserdocIdlocally"));
	}

	public void saveFbUserIdLocally(string scoreId) {
		PlayerPrefs.SetString ("fbUserIdlocally", scoreId);
	}
	
	public void saveFbScoreIdLocally(string scoreId) {
		PlayerPrefs.SetString ("fbScoreIdlocally", scoreId);
	}
	
	public void saveAccessTokenLocally(string accessToken) {
		PlayerPrefs.SetString ("fbAccessToken", accessToken);
		Debug.Log ("Access token saved locally :::  ");
	}
	
	public void checkForWelcomeScreen() {
		if (showWelcomeScreenB) {
		}
	}
}
