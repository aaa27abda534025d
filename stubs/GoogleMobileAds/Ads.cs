// Stand-in for the Google Mobile Ads plugin's API: banners and interstitials that load a blank ad at once
// through the stand-in client below. Nothing leaves the machine.
using System;
using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api {
	public class AdSize {
		public static readonly AdSize SmartBanner = new AdSize();
	}

	public class AdFailedToLoadEventArgs : EventArgs {
		public string Message { get; set; }
	}

	public class AdRequest {
		public class Builder {
			public Builder AddKeyword(string keyword) { return this; }
			public Builder SetGender(Gender gender) { return this; }
			public Builder TagForChildDirectedTreatment(bool tagForChildDirectedTreatment) { return this; }
			public Builder AddExtra(string key, string value) { return this; }
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	/// <summary>Raises the ad events the client reports.</summary>
	public abstract class Ad : IAdListener {
		internal readonly StandInAdClient client;
		public event EventHandler<EventArgs> AdLoaded, AdOpened, AdClosing, AdClosed, AdLeftApplication;
		public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;
		protected Ad() { client = new StandInAdClient(this); }
		/// <summary>Whether the ad is on screen.</summary>
		public bool Visible { get { return client.visible; } }

		void IAdListener.FireAdLoaded() { if (AdLoaded != null) AdLoaded(this, EventArgs.Empty); }
		void IAdListener.FireAdFailedToLoad(string message) { if (AdFailedToLoad != null) AdFailedToLoad(this, new AdFailedToLoadEventArgs { Message = message }); }
		void IAdListener.FireAdOpened() { if (AdOpened != null) AdOpened(this, EventArgs.Empty); }
		void IAdListener.FireAdClosing() { if (AdClosing != null) AdClosing(this, EventArgs.Empty); }
		void IAdListener.FireAdClosed() { if (AdClosed != null) AdClosed(this, EventArgs.Empty); }
		void IAdListener.FireAdLeftApplication() { if (AdLeftApplication != null) AdLeftApplication(this, EventArgs.Empty); }
	}

	public class BannerView : Ad {
		public BannerView(string adUnitId, AdSize adSize, AdPosition position) { client.CreateBannerView(adUnitId, adSize, position); }
		public void LoadAd(AdRequest request) { client.LoadAd(request); }
		public void Show() { client.ShowBannerView(); }
		public void Hide() { client.HideBannerView(); }
		public void Destroy() { client.DestroyBannerView(); }
	}

	public class InterstitialAd : Ad {
		public InterstitialAd(string adUnitId) { client.CreateInterstitialAd(adUnitId); }
		public void LoadAd(AdRequest request) { client.LoadAd(request); }
		public bool IsLoaded() { return client.IsLoaded(); }
		public void Show() { client.ShowInterstitial(); }
		public void Destroy() { client.DestroyInterstitial(); }
	}
}

namespace GoogleMobileAds.Common {
	using GoogleMobileAds.Api;

	/// <summary>Stand-in for the plugin's native client: a blank ad is loaded as soon as it is asked for.</summary>
	internal class StandInAdClient : IGoogleMobileAdsBannerClient, IGoogleMobileAdsInterstitialClient {
		readonly IAdListener listener;
		internal bool loaded, visible;
		public StandInAdClient(IAdListener listener) { this.listener = listener; }

		public void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position) {}
		public void CreateInterstitialAd(string adUnitId) {}
		public void LoadAd(AdRequest request) {
			loaded = true;
			listener.FireAdLoaded();
		}
		public void ShowBannerView() { visible = true; }
		public void HideBannerView() { visible = false; }
		public void DestroyBannerView() { visible = false; }
		public bool IsLoaded() { return loaded; }
		public void ShowInterstitial() {
			visible = true;
			listener.FireAdOpened();
		}
		public void DestroyInterstitial() { visible = false; }
	}
}
