using UnityEngine;
using GoogleMobileAds;
using GoogleMobileAds.Api;

public class GoogleAds {
	private InterstitialAd interstitial;
	private BannerView bannerView;
	public bool intloaded;
	private string adBannerID=string.Empty; // your ad id
	private string adInterstitialID = string.Empty; // your ad id

	#region Singleton
	/// <summary>
	/// Each construction replaces the singleton, so only Instance should be used to create it.
	/// </summary>
	public GoogleAds()
	{
		_instance = this;
		adBannerID = "YOUR_BANNER_AD_UNIT_ID";
		adInterstitialID = "YOUR_INTERSTITIAL_AD_UNIT_ID";
	}

	private static GoogleAds _instance = null;
	public static GoogleAds Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new GoogleAds();
			}
			
			return _instance;
		}
	}
	#endregion

	/// <summary>
	/// intloaded is cleared only in showIntAd, once the ad has been shown.
	/// </summary>
	public void HandleAdLoaded(object sender, System.EventArgs args)
	{
		if(interstitial.IsLoaded()){
			intloaded=true;
		}
	}

	public void showIntAd()
	{
		if(interstitial!=null && interstitial.IsLoaded()){
			interstitial.Show();
			intloaded = false;
		}else{
			loadIntAd();
		}
	}

	/// loading new interstitial and remove old one
	public void loadIntAd()
	{
			// The old ad is destroyed before it is replaced so that its native resources are
			// released.
			if(interstitial!=null){
				interstitial.Destroy();
			}

			interstitial = new InterstitialAd(adInterstitialID);
			interstitial.OnAdLoaded += HandleAdLoaded;
			AdRequest request = new AdRequest.Builder().Build();
			interstitial.LoadAd(request);

	}
	//destroy intAd if necessary ( for example leaving the game)
	public void destroyIntAd()
	{
		if(interstitial!=null)
			{
				interstitial.Destroy();
				interstitial = null;
			}
	}
	/// <summary>
	/// loads new Bannerad
	/// val equals show yes/no
	/// </summary>
	/// <param name="val">If set to <c>true</c> val.</param>
	public void loadBVAd(bool val)
	{

		//load new BVArd if it exists delete first
		if(bannerView!=null){
			bannerView.Destroy();
			bannerView = null;
		}
		bannerView = new BannerView(adBannerID, AdSize.Banner, AdPosition.Top);
		AdRequest request = new AdRequest.Builder().Build();
		bannerView.LoadAd(request);
		if(!val)
		{
			bannerView.Hide();
		}
	}
	public void showBVAd(bool val)
	{
		//if Bannerview exists.. we can set it visible or not visible
		if(bannerView!=null)
		{
			if(val)
			{
				bannerView.Show();
			}
			else
			{
				bannerView.Hide();
			}
		}
		else
	    {
				// With no banner yet, one is created and loaded, hidden unless val is true.
				loadBVAd(val); //if there is no BVI -> load a new BVAd
		}
	}

	public void destroyBVAd()
	{
		if(bannerView!=null)
		{
			bannerView.Destroy();
			bannerView = null;
		}


	}
}
