/*
 * Holds the effect clips that the scene fills in and plays each one once through a single
 * AudioSource that Awake adds. Awake also sets the static instance, so Awake must run before
 * playSound is called.
 */
using UnityEngine;

public class SfxPlayer : MonoBehaviour {

	public static SfxPlayer instance;
	public AudioClip trainSepration;
	public AudioClip playerSwitchPosition;
	public AudioClip trainCollision;
	public AudioClip touch;
	public AudioClip singleObstaclePass;
	public AudioClip tenthObstaclePass;
	private AudioSource aS;

	void Awake()
	{
		instance = this;
		aS = gameObject.AddComponent<AudioSource>();
		aS.playOnAwake = false;
	}

	/// <summary>
	/// Plays the clip once; with sound off, nothing plays.
	/// </summary>
	public void playSound(AudioClip ac)
	{
		if(Prefences.instance.IsSoundActive())
		{
			aS.PlayOneShot(ac);
		}
	}
}
