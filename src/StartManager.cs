/*
 * Runs the main menu and its exit animation. disableAnchors, called on tap to play, turns off each
 * widget's UIAnchor and sets the flag that makes Update slide the logo up, the play prompt down,
 * and the side buttons left and right. When the play prompt reaches a world y of -3 or below,
 * enableAnchors restores the anchors and clears the flag, and UIManager restarts the game. The
 * menu's player model follows the static character index from the select screen.
 */
using UnityEngine;
using GreedyGame.Runtime;
using GreedyGame.Runtime.Common;

public class StartManager : MonoBehaviour {
	
	public static StartManager instance;
	public GameObject[] playerOnMenu; 
	public GameObject greenLight;
	public GameObject redLight;
	public GameObject leaderboard;
	public GameObject crossPromoGrid;
	public GameObject crossPromoImg;
	public GameObject bestScore;
	public UILabel bestScoreLabel;
	public GameObject more;
	public GameObject avtaar;
	public GameObject removeAds;
	public GameObject tapToPlay;
	public GameObject bridge;
	public GameObject logo;
	public GameObject transparent_nativead;
	private bool startAnimationB;
	private float speed;
	/// <summary>
	/// These offsets accumulate and are never reset here, so each frame moves the widgets further
	/// than the last and the slide accelerates.
	/// </summary>
	private Vector3 translateUp = new Vector3(0,0,0);
	private Vector3 translateDown = new Vector3(0,0,0);
	private Vector3 translateDownForBridge = new Vector3(0,0,0);
	private Vector3 translateLeft = new Vector3(0,0,0);
	private Vector3 translateRight = new Vector3(0,0,0);
	
	void Awake() {
		instance = this;
	}
	
	void Start() {
		speed = 0.08f;
		greenLight.SetActive (false);
		redLight.SetActive (false);
	}
	
	public void deactivateAllExceptOne() {
		for (int i = 0; i < playerOnMenu.Length; i++) {
			// Shows only the model whose index matches the static selection; playerOnMenu needs an
			// entry at that index.
			if(i == AvtaarScreenManager.avtaarNo) {
				playerOnMenu[i].SetActive(true);
			}
			else {
				playerOnMenu[i].SetActive(false);
			}
		}
	}

	public void updateBestScore() {
		bestScoreLabel.text = GameManager.instance.getBestScore ();
		bestScoreLabel.SetDirty ();
	}
	
	void Update() {
		startAnimation ();
	}
	
	private void updateTranslationValues() {
		// At speed 0.08 and a 60 fps frame of about 0.0167 s, each offset grows by about 0.0013
		// per frame, so after 60 frames a widget moves about 0.08 per frame.
		translateUp.y += speed * Time.deltaTime;
		translateDown.y -= speed * Time.deltaTime;
		translateDownForBridge.y -= 40f * speed * Time.deltaTime;
		translateLeft.x -= speed * Time.deltaTime;
		translateRight.x += speed * Time.deltaTime;
	}
	
	private void startAnimation() {
		if (startAnimationB) {
			updateTranslationValues ();
			logo.transform.Translate(translateUp);
			tapToPlay.transform.Translate(translateDown);
			leaderboard.transform.Translate(translateLeft);
			// The cross-promo and remove-ads objects are optional and may be left unassigned; the
			// other widgets are required.
			if(crossPromoGrid != null)
				crossPromoGrid.transform.Translate(translateLeft);
			if(crossPromoImg != null)
				crossPromoImg.transform.Translate(translateLeft);
			bestScore.transform.Translate(translateLeft);
			bestScoreLabel.transform.Translate(translateLeft);
			more.transform.Translate(translateRight);
			avtaar.transform.Translate(translateRight);
			if(removeAds != null)
				removeAds.transform.Translate(translateRight);
			
			// Exit condition: it ends the animation and hands off to UIManager.restartTheGame,
			// which reloads the scene.
			if(tapToPlay.transform.position.y <= -3f) {
				enableAnchors();
				UIManager.instance.restartTheGame();
			}
		}
	}
	
	public void disableAnchors() {
		logo.GetComponent<UIAnchor> ().enabled = false;
		tapToPlay.GetComponent<UIAnchor> ().enabled = false;
		leaderboard.GetComponent<UIAnchor> ().enabled = false;
		bestScore.GetComponent<UIAnchor> ().enabled = false;
		bestScoreLabel.GetComponent<UIAnchor> ().enabled = false;
		if(crossPromoGrid != null)
			crossPromoGrid.GetComponent<UIAnchor> ().enabled = false;
		if(crossPromoImg != null)
			crossPromoImg.GetComponent<UIAnchor> ().enabled = false;

		more.GetComponent<UIAnchor> ().enabled = false;
		avtaar.GetComponent<UIAnchor> ().enabled = false;	
		if(removeAds != null)
			removeAds.GetComponent<UIAnchor> ().enabled = false;
		// Anchors are turned off before this flag starts the slide, so they do not reposition the
		// widgets it moves.
		startAnimationB = true;

		transparent_nativead.SetActive (false);
		Debug.Log ("In tap to play");
		GreedyAdManager.Instance.RemoveAllAdHead ();
		GreedyAdManager.Instance.FetchAdHead ("float-1824");
		NeocortexData.Neocortex.onCustomEventG("OnCustomPlay", NeocortexData.Neocortex.AdPlacement.Travel_Top_And_Gameover_Full);
	}
	
	public void enableAnchors() {
		// The flag is cleared first, so startAnimation stops moving the widgets once the anchors
		// take over again.
		startAnimationB = false;
		logo.GetComponent<UIAnchor> ().enabled = true;
		tapToPlay.GetComponent<UIAnchor> ().enabled = true;
		leaderboard.GetComponent<UIAnchor> ().enabled = true;
		bestScore.GetComponent<UIAnchor> ().enabled = true;
		bestScoreLabel.GetComponent<UIAnchor> ().enabled = true;
		if(crossPromoGrid != null)
			crossPromoGrid.GetComponent<UIAnchor> ().enabled = true;
		if(crossPromoImg != null)
			crossPromoImg.GetComponent<UIAnchor> ().enabled = true;
		more.GetComponent<UIAnchor> ().enabled = true;
		avtaar.GetComponent<UIAnchor> ().enabled = true;
		if(removeAds != null)
			removeAds.GetComponent<UIAnchor> ().enabled = true;
	}
}
