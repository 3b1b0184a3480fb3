/*
 * Plays the button and tile-tap clips through one shared AudioSource kept alive as a singleton, so
 * each new sound replaces whatever that source was playing.
 */
using UnityEngine;

public class AudioHandler : MonoBehaviour {

	public AudioClip aClip_button;
	public AudioClip aClip_tile;

	public AudioSource audioSource;



	public static AudioHandler Instance;

	void Awake(){
		if (Instance) {
			Destroy(gameObject);
		} else {
			Instance = this;
			DontDestroyOnLoad (gameObject);
		}
	}


	public void playButtonFx(){
		playSound (aClip_button);
	}
	public void playTileTapFx(){
		playSound (aClip_tile);
	}

	void playSound(AudioClip audioClip){
		if (audioSource.clip != audioClip) 
			audioSource.clip = audioClip;
		audioSource.Play ();
	}


}
