/*
 * Shows the splash scene for 1.5 seconds, or until loadStartScreen is called, then loads
 * StartScreen. On start it records the first screen size it sees and caps the width at 1280 while
 * keeping the aspect ratio.
 */
using UnityEngine;

public class SplashScreen : MonoBehaviour {
	public static int SCREEN_WIDTH_STANDARD;
	public static int SCREEN_HEIGHT_STANDARD;

	void Start () {
		// Both statics start at 0 and keep their values across scene loads, so only the first
		// visit records a size, taken before the resolution change below.
		if (SCREEN_WIDTH_STANDARD == 0 && SCREEN_HEIGHT_STANDARD == 0) {
			SCREEN_WIDTH_STANDARD = Screen.width;
			SCREEN_HEIGHT_STANDARD = Screen.height;
		}
		float multiplier = (float)Screen.height / Screen.width; 
		if (Screen.width > 1280) {
			// Example: 1440 by 2560 gives a ratio of 1.778 and sets 1280 by 2275 full screen, the
			// cast dropping the fraction.
			Screen.SetResolution (1280, (int)( 1280 * multiplier ), true);
		}
	}

	// Update is called once per frame
	void Update () {
		if (Time.timeSinceLevelLoad > 1.5) Application.LoadLevel("StartScreen");
	}

	public void loadStartScreen()
	{
		// Lets a button skip the remaining wait.
		Application.LoadLevel ("StartScreen");	
	}
}
