/*
 * Keeps background music alive across scene loads. A copy that finds none started plays if sound
 * is on; once one has started, later copies destroy themselves.
 */
using UnityEngine;

[RequireComponent(typeof (AudioSource))]

public class BackgroundMusic : MonoBehaviour {

    public static bool STARTED = false;
    public AudioSource aSource;

    void Start (){

        DontDestroyOnLoad(gameObject);
        aSource = GetComponent<AudioSource>();

       if(!STARTED){
           if(SoundManager.SoundOn){
                aSource.Play();
                STARTED=true;
            }
        }
        else
            Destroy (gameObject);
    }

    public void SetVolume(float val){
        aSource.volume=val;
    }
}
