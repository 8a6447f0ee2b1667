/*
 * Persistent singleton that records which screen is showing and turns a release of the Escape or
 * Home key into a navigation step for that screen. The Android back button arrives in Unity as
 * Escape. Screens are plain int codes from ScreenStates1.
 */
using UnityEngine;
public class BackButton : MonoBehaviour {

	public static BackButton instance;
	private int _currentScreen, _previousScreen;


	public int CurrentScreen{ get {
			return _currentScreen;
		}
		set {
			
			// Saving the old value first keeps one step of history, so moving from GamePlay (2) to
			// Menu leaves PreviousScreen at 2.
			_previousScreen = _currentScreen;
			_currentScreen = value;
		}
	}



	public int PreviousScreen{ get {
			return _previousScreen;
		}
		set {
		
			_previousScreen = value;
		}
	}

	void Awake ()
	{
		// A second copy, for example one loaded again with the scene, destroys its own object, so
		// the first instance persists.
		if(instance !=null && this !=instance )
		{
			DestroyImmediate (this.gameObject);
		}
		else
		{
		DontDestroyOnLoad (this.gameObject);
		instance = this;
		}
	}
	void Start ()
	{
		CurrentScreen = ScreenStates1.Menu;
	}

	void OnApplicationPause (bool pauseStatus)
	{
		Debug.Log ("On Application pause :::   " + pauseStatus);
	
		if (pauseStatus) {
		}
	}
	void Update () {

		if(Input.GetKeyUp(KeyCode.Escape) || Input.GetKeyUp(KeyCode.Home))
		{

			Debug.Log("Hardware Back Button Pressed :: :: : : : -- - -- - " +CurrentScreen);

			// Codes not listed here make the key do nothing.
			switch(_currentScreen)
			{
			case  ScreenStates1.Menu:
				Debug.Log("quit the application ::  ");
				Application.Quit();
				break;

			case  ScreenStates1.GameOver:
				UIManager.instance.startMenu();
				break;

			case  ScreenStates1.AvtaarScreen:
				UIManager.instance.backFromAvtaarToMenu();
				UIManager.instance.startMenu();
				break;

			case ScreenStates1.GamePlay:
				// During GamePlay the key pauses only after gameStartB is set.
				if(GameManager.instance.gameStartB)
				UIManager.instance.pauseTheGame();
				break;

			case ScreenStates1.GamePause:
				UIManager.instance.resumeTheGame();
				break;


			
			}

			
		}
	}
}

/// <summary>
/// Int constants used as screen codes by CurrentScreen.
/// </summary>
public class ScreenStates1
{
	public const int Menu = 0,
	AvtaarScreen =1 , GamePlay =2 , GamePause = 3 , GameOver = 4        ;

}
