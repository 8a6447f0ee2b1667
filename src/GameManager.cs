/*
 * Holds the run's state flags, current speed and score. Score rises by one in updateScore; every
 * tenth point also breaks the obstacles, raises the speed and plays a different sound. Once
 * startPlayerBlast sets blastStartB, Update counts about one second and then saves the scores and
 * opens the game-over screen. Scores persist as strings in PlayerPrefs under currentScore,
 * userBestScore and userTotalScore, and the getters return "0" when a key is unset or empty.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {

	public static GameManager instance;
	public static bool gameOverB;
	public float initialSpeed;
	public float incrementalSpeed;
	public float limitSpeed;
	private int score;
	private float timer;
	/// <summary>
	/// Acts as a latch: once set to 1, the save and game-over steps in Update do not run again in
	/// this class.
	/// </summary>
	private int tempTimer;
	public bool  gameStartB;
	public bool gamePauseB;
	public bool gameNextLevelB;

	public bool blastStartB;
	private static bool sAutoAuthenticate = true;
	void Awake()
	{
		 instance = this;

	}

	void Update () {
		// About a second after the blast shows, the scores are saved and the game-over screen opens,
		// once for each crash.
		if (blastStartB && tempTimer == 0) {
			timer += Time.deltaTime;
			if (timer >= 1) {
				tempTimer = 1;
				saveBestScore ();
				saveTotalScore ();
				UIManager.instance.startGameOver ();
			}
		}
	}

	public bool isGameStart(){
		return gameStartB;
	}
	public void increaseSpeed()
	{

		// The check comes before the add, so speed can pass the limit by up to one step: at 9,
		// with a limit of 10 and a step of 2, it becomes 11.
		if(initialSpeed < limitSpeed)	
			initialSpeed+= incrementalSpeed;
	}

	public void updateInitialSpeed(int value)
	{
		// Only this path pushes the new speed to BgParallax; increaseSpeed does not, so the
		// background keeps its old speed until setSpeed is called.
		initialSpeed = value;
		BgParallax.instance.setSpeed();
	}

	public void startPlayerBlast()
	{
		blastStartB = true;
		PlayerManager.instance.startBlast();
	}

	public bool isPlayerOnBlast(){

		return blastStartB;
	}

	public int getGameScore(){

		return score;
	}

	public void updateScore()
	{
		score ++;
		Debug.Log("Score updated  -- - -- - - -- -   "+score );
		// True at scores 10, 20, 30 and so on.
		if ((score%10) ==0)
		{
			ObstacleManager.instance.breakFromObstacles();
			increaseSpeed();
			SoundManager.instance.playTenthObstaclePassSound();
		}
		else
		{
			SoundManager.instance.playSingleObstaclePassSound();
		}

		UIManager.instance.updateScoreText(score);
	}

	public void saveBestScore()
	{
		// currentScore is overwritten on every save, while the best score changes only when it is
		// beaten.
		PlayerPrefs.SetString( "currentScore", ""+score);
		if ( PlayerPrefs.GetString ("userBestScore") == null || PlayerPrefs.GetString ("userBestScore").Length == 0)
		{
			PlayerPrefs.SetString( "userBestScore", ""+score);
		}else 
		{
			// int.Parse throws if the stored text is not a whole number.
			int temp =  int.Parse(PlayerPrefs.GetString ("userBestScore"));
			if(score > temp)
			{
				PlayerPrefs.SetString( "userBestScore", ""+score);
			};
		}
	}

	public void saveTotalScore()
	{
		
		if ( PlayerPrefs.GetString ("userTotalScore") == null || PlayerPrefs.GetString ("userTotalScore").Length == 0)
		{
			PlayerPrefs.SetString( "userTotalScore", ""+score);
		}else 
		{
			int temp =  int.Parse(PlayerPrefs.GetString ("userTotalScore"));
			// The total accumulates across runs: a stored 120 plus a score of 15 is saved as
			// "135".
			int sum = temp+score;
			PlayerPrefs.SetString( "userTotalScore", ""+sum);
		}
	}

	public string getTotalScore()
	{
		Debug.Log ("get Total Score :::::::     "+PlayerPrefs.GetString ("userTotalScore"));
		if ( PlayerPrefs.GetString ("userTotalScore") == null || PlayerPrefs.GetString ("userTotalScore").Length == 0)
		{
			// Concatenating 0 yields the string "0".
			return string.Empty+0;
		}
		return PlayerPrefs.GetString ("userTotalScore");
	}

	public string getBestScore()
	{
		Debug.Log ("get Best Score :::::::     "+PlayerPrefs.GetString ("userBestScore"));
		if ( PlayerPrefs.GetString ("userBestScore") == null || PlayerPrefs.GetString ("userBestScore").Length == 0)
		{
			return string.Empty+0;
		}
		return PlayerPrefs.GetString ("userBestScore");
	}

	public string getCurrentScore()
	{
		Debug.Log ("get Current Score :::::::     "+PlayerPrefs.GetString ("currentScore"));
		if ( PlayerPrefs.GetString ("currentScore") == null || PlayerPrefs.GetString ("currentScore").Length == 0)
		{
			return string.Empty+0;
		}
		return PlayerPrefs.GetString ("currentScore");
	}
}
