/*
 * Plays one looping music clip that survives scene loads. The static instance keeps only a single
 * copy alive.
 */
using UnityEngine;

public class Music_beh : MonoBehaviour {
	
	public AudioClip SoundClip;
	private AudioSource SoundSource;
	private static Music_beh instance;
	
	// Script for playing looped background music
	public virtual void  Awake ()  {
		if (instance != null) {
			Destroy(this.gameObject);
			// Returning here skips adding a second AudioSource to the object being destroyed.
			return;
		}
		instance = this;
		DontDestroyOnLoad(this.gameObject);
		
		SoundSource = (AudioSource)this.gameObject.AddComponent(typeof(AudioSource));
		SoundSource.playOnAwake = true;
		SoundSource.loop = true;
		}
		
	public virtual void  Start ()  {
		SoundSource.clip = SoundClip;
		SoundSource.Play(); 
	}
}
