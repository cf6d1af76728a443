// Stand-in for Google Mobile Ads (GoogleMobileAds.Api): banners and interstitials say on the console what
// they do; an interstitial is loaded as soon as it is asked for.
using System;

namespace GoogleMobileAds.Api {
	public class AdRequest {
		public class Builder {
			public AdRequest Build() {
				return new AdRequest();
			}
		}
	}

	public class AdSize {
		public static readonly AdSize Banner = new AdSize();
	}

	public enum AdPosition { Top }

	public class AdFailedToLoadEventArgs : EventArgs {
	}

	public class CustomNativeEventArgs : EventArgs {
	}

	public class BannerView {
		public BannerView(string adUnitId, AdSize adSize, AdPosition position) {
		}

		public void LoadAd(AdRequest request) {
			Console.WriteLine("BannerView.LoadAd");
		}

		public void Show() {
			Console.WriteLine("BannerView.Show");
		}

		public void Hide() {
			Console.WriteLine("BannerView.Hide");
		}

		public void Destroy() {
			Console.WriteLine("BannerView.Destroy");
		}
	}

	public class InterstitialAd {
		private bool loaded;
		public event EventHandler<EventArgs> OnAdLoaded;

		public InterstitialAd(string adUnitId) {
		}

		public void LoadAd(AdRequest request) {
			Console.WriteLine("InterstitialAd.LoadAd");
			loaded = true;
			OnAdLoaded?.Invoke(this, EventArgs.Empty);
		}

		public bool IsLoaded() {
			return loaded;
		}

		public void Show() {
			Console.WriteLine("InterstitialAd.Show");
		}

		public void Destroy() {
			Console.WriteLine("InterstitialAd.Destroy");
		}
	}
}
