/*
 * Shows the game-over scores: UIManager calls the two update methods when a round ends, and each
 * copies a score string from GameManager into its label, while Start swaps the floating ad head
 * for this screen.
 */
using UnityEngine;
using GreedyGame.Runtime.Common;

public class GameOverManager : MonoBehaviour {

	public static GameOverManager instance;
	public UILabel currentScoreText;
	public UILabel bestScoreText;
	

	void Awake() {
		instance = this;
	}

	public void Start(){
		GreedyAdManager.Instance.RemoveAllAdHead ();
		GreedyAdManager.Instance.FetchAdHead ("float-1825");
	}

	public void updateYourScoreText() {
		currentScoreText.text = GameManager.instance.getCurrentScore ();
		currentScoreText.SetDirty ();
	}

	public void updateBestScoreText() {
		bestScoreText.text = GameManager.instance.getBestScore ();
		bestScoreText.SetDirty ();
	}
}
