/*
 * Gives gameplay code one place to trigger audio: each method forwards either to the MusicPlayer
 * singleton for background music or to the SfxPlayer singleton with a named clip, so both players
 * must exist before any of these methods is called.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {

	public static SoundManager instance;


	void Awake() {
		instance = this;
	}

	public void playGameBGSound() {
		MusicPlayer.instance.Play(MusicPlayer.instance.GameBG);
	}

	public void playTrainSeparationSound() {
		SfxPlayer.instance.playSound(SfxPlayer.instance.trainSepration);
	}

	public void playTrainSwitchSound() {
		SfxPlayer.instance.playSound(SfxPlayer.instance.playerSwitchPosition);
	}

	public void playTrainCollisionSound() {
		SfxPlayer.instance.playSound(SfxPlayer.instance.trainCollision);
	}

	public void playTouchSound() {
		SfxPlayer.instance.playSound(SfxPlayer.instance.touch);
	}

	public void playSingleObstaclePassSound() {
		SfxPlayer.instance.playSound(SfxPlayer.instance.singleObstaclePass);
	}

	public void playTenthObstaclePassSound() {
		SfxPlayer.instance.playSound(SfxPlayer.instance.tenthObstaclePass);
	}
	
	public void stopTrainSounds() {
	}

	public void stopGameBGSound() {
		MusicPlayer.instance.StopMusic();
	}
}
