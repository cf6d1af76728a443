/*
 * Checks a server for a newer ad number and downloads the matching ad image into a UI Image.
 * checkForNew fetches a number as text, shows txtNEWUpdate when it differs from the last seen
 * number, and rebuilds the image and redirect addresses from it; downloadStart then fetches the
 * image, or reuses one kept from an earlier scene. The last seen number survives restarts only
 * when OpenNewVersion saves it, and the static flags DONE and imgDONE are shared by every instance
 * across scene loads.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;


public class ServerImage : MonoBehaviour {
	/// <summary>
	/// Set after the first successful image download; while true, StartDownload copies the sprite
	/// from the kept ImageForAd object instead of downloading.
	/// </summary>
	public static bool imgDONE;
	public Image imgToUpdate;

	public Text txtNEWUpdate;

	private string AdImageURL;
	private string URLGetAdID;
	private string RedirectURL;

	private int MY_CODE = 2;

	private int AD_CODE = 1; //gucken ob er ein neues Ad gestartet hat

	/// <summary>
	/// Ad number last seen; read from PlayerPrefs with default 1 and overwritten in memory by each
	/// successful check.
	/// </summary>
	private int lastAdNr;
	private int newAdNr;

	public static bool DONE = false;

	void Start()
	{
		// Runs before any check, so the addresses start out built from the initial AD_CODE of 1.
		updateURLs();
		URLGetAdID = "http://update.gamestudio.example/"+MY_CODE+"AdText.php";
		lastAdNr = PlayerPrefs.GetInt("lastAdNr",1);
	}


	public void updateURLs()
	{
		// Both addresses embed AD_CODE, so this must run again whenever AD_CODE changes, as
		// StartDownloadTextInfo does.
		RedirectURL = "http://update.gamestudio.example/"+ AD_CODE +"RedirectAndroid.php";
		AdImageURL = "http://update.gamestudio.example/"+ AD_CODE +"Download.png";
	}

	public void downloadStart()
	{
		StartCoroutine(StartDownload());
	}

	public void checkForNew()
	{
		StartCoroutine(StartDownloadTextInfo());
	}

	public void GoToURL()
	{
		Application.OpenURL (RedirectURL);
	}

	public void OpenNewVersion()
	{
		// Saves the number the latest check copied from the server, so the next launch compares
		// against it and the indicator stays hidden until the number changes.
		PlayerPrefs.SetInt ("lastAdNr", lastAdNr);
		txtNEWUpdate.gameObject.SetActive (false);
	}

	IEnumerator StartDownloadTextInfo()
	{
		WWW www = new WWW (URLGetAdID);
		yield return www;
		// A failed request changes nothing, and DONE stays false so that the next scene load asks again.
		if (www.error != null) {
			yield break;
		}
		// If the text is not an integer, TryParse sets newAdNr to 0, which then becomes the ad
		// number.
		int.TryParse (www.text,out newAdNr);
		// Example: saved number 3 and server text "4" show the indicator; text "3" hides it.
		if (newAdNr != lastAdNr) {
			txtNEWUpdate.gameObject.SetActive (true);		
		} else {
			txtNEWUpdate.gameObject.SetActive (false);		
		}

		AD_CODE = newAdNr;
		// Only in memory, so a second check in the same session with an unchanged server number
		// hides the indicator.
		lastAdNr = newAdNr;
		DONE = true;

		// A later downloadStart then fetches the image for the new number.
		updateURLs ();
	}



	IEnumerator StartDownload()
	{
		if (!imgDONE) {
			WWW www = new WWW (AdImageURL);		
			yield return www;
			print (www.error);
			// On error nothing is assigned and imgDONE stays false, so the next call downloads
			// again.
			if (www.error == null) {
				
				// Each read of www.texture makes a new texture, so it is read once.
				Texture2D tex = www.texture;
				// Covers the whole texture with a centered pivot.
				Sprite spr = Sprite.Create (tex, new Rect (0, 0, tex.width, tex.height),new Vector2(0.5f, 0.5f));
				imgToUpdate.sprite = spr;
				Instantiate (new GameObject ("ImageForAd"));
				GameObject goImg = GameObject.Find ("ImageForAd");
				goImg.AddComponent (typeof(Image));
				Image img = goImg.GetComponent<Image> ();
				img.sprite = spr;
				// Keeps the holder alive across scene loads so the else branch below can find it.
				DontDestroyOnLoad (goImg);
				imgDONE = true; 

			}
		} else {
			// Relies on the ImageForAd object kept by an earlier successful download.
			GameObject goImg = GameObject.Find ("ImageForAd");
			Image img = goImg.GetComponent<Image> ();
			imgToUpdate.sprite = img.sprite;
		}
	}
}
