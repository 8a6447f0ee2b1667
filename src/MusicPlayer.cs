/*
 * Persistent pool of looping AudioSources added to this object. Play puts a clip on the first idle
 * source, and PlayOnlyOneInstance first skips the call if that clip is already playing. When
 * Prefences reports sound off, both methods stop every source instead.
 */
using UnityEngine;

public class MusicPlayer : MonoBehaviour {

	public static MusicPlayer instance;
	public AudioSource[] aS;
	public int size;
	public int activeIndex;
	public AudioClip GameBG;

	void Awake()
	{
		  // Persists across scene loads; instance points to the most recently awakened player.
		  DontDestroyOnLoad(gameObject);
		  instance = this;

		  // Any size below 3 becomes 2; a size of 3 or more is kept.
		  if(size < 3)
				size = 2;

		  aS = new AudioSource[size];

		  for(int i=0 ; i<size;i++)
			{
					aS[i] = gameObject.AddComponent<AudioSource>();
					  aS[i].playOnAwake = false;
				     aS[i].Stop();
					  aS[i].clip  =null;
					  aS[i].loop =  true;
			}

			activeIndex = 0;

	}

	public void Play(AudioClip ac)
	{

		if(Prefences.instance.IsSoundActive())
		{
			
			for(int i=0 ; i<size;i++)
			{
				if(!aS[i].isPlaying)
				{
					aS[i].clip = ac;
					aS[i].Play();
					// If every source is busy, the clip is silently not played.
					return;
				}
			}
		}else{
			
			StopMusic();
		}
	}
	
	public void PlayOnlyOneInstance(AudioClip ac)
	{
		if(Prefences.instance.IsSoundActive())
		{
			for(int i=0 ; i<size;i++)
			{
				if(aS[i].isPlaying)
				{
					if(aS[i].clip==ac)
						return;
				}
			}
			Play(ac);
		}else{
			StopMusic();
		}
	}

	/// <summary>
	/// This overload stops only the sources currently playing the given clip.
	/// </summary>
	public void StopMusic(AudioClip ac)
	{

		for(int i=0 ; i<size;i++)
		{
			if(aS[i].isPlaying)
			{
				if(aS[i].clip == ac)
				{
					aS[i].Stop();
				}
			}
		}
	}
	public void StopMusic()
	{
		for(int i=0 ; i<size;i++)
		{
			aS[i].Stop();
		}
	}
}
