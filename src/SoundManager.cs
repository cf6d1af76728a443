/*
 * Plays game sounds through this object's AudioSource and longer clips through a second source,
 * externAS. SoundOn gates one-shot effects and mutes both sources when a clip starts with sound
 * off. SoundOn and MusicOn are static, so their values are shared by every instance and scene.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {

	public static bool SoundOn = true;
	public static bool MusicOn = true;

	public AudioClip[] SoundButton;
	public AudioClip[] Sounds; 

	private Transform cam;

	public AudioSource externAS;

	private float lastTimePlayed;
	private float deltaTimeForlastTimePlayed = .1f;

	public void Start()
	{
		// Needs an object named Main Camera; Find returns null otherwise and reading its transform
		// throws.
		cam = GameObject.Find ("Main Camera").transform;
		GetComponent<AudioSource> ().panStereo = 0;
	}

	public void PlayButtonPress()
	{
	}

	public void PlaySound(int index)
	{
		// An index past the end or an empty slot is ignored.
		if (SoundOn && Sounds.Length > index && Sounds[index] != null) {
				// PlayOneShot lets effects overlap on one source without replacing its clip.
				GetComponent<AudioSource> ().PlayOneShot (Sounds [index]);
				lastTimePlayed = Time.timeSinceLevelLoad;
		}
	}

	public void SetVolume(float val)
	{
		GetComponent<AudioSource> ().volume = val;
		externAS.volume = val;
	}

	public void StopPlay()
	{
		GetComponent<AudioSource> ().Stop ();
		externAS.Stop ();
	}

	public void PlayExternLoop(int index)
	{
		if ( Sounds.Length > index && Sounds[index] != null ) {
			externAS.clip = Sounds [index];
			externAS.Play ();
		}
		// The clip still starts, but both sources are muted; nothing here restores the volume when
		// SoundOn is true.
		if (!SoundOn) {
			SetVolume (0);		
		}
	}

	public void PlaySoundLoop(int index)
	{
		if ( Sounds.Length > index && Sounds[index] != null ) {
			// Replaces this source's current clip, so whatever it was playing stops.
			GetComponent<AudioSource> ().clip = Sounds [index];
			GetComponent<AudioSource> ().Play ();
			lastTimePlayed = Time.timeSinceLevelLoad;
		}
		if (!SoundOn) {
			SetVolume (0);		
		}
	}

}
