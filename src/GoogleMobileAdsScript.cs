/*
 * Requests banner and interstitial ads through the Google Mobile Ads plugin and logs every ad
 * event it subscribes to. A banner is requested only when GameStateManager reports an internet
 * connection, and it sits at the bottom of the screen. An interstitial appears on its own once it
 * loads, because its loaded handler calls ShowInterstitial. Both ad kinds are built from the same
 * request in createAdRequest, and each new request replaces the ad object held in the matching
 * public field.
 */
using UnityEngine;
using System;
using GoogleMobileAds.Api;

// Example script showing how to invoke the Google Mobile Ads Unity plugin.
public class GoogleMobileAdsScript : MonoBehaviour
{
    /// <summary>
    /// Null until the first banner request; after that it always refers to the most recent banner.
    /// </summary>
    public BannerView bannerView;
    /// <summary>
    /// Null until ProcessRequestInterstitial first runs, and ShowInterstitial needs it to be set.
    /// </summary>
    public InterstitialAd interstitial;
  

    public GoogleMobileAdsScript() {}

    /// <summary>
    /// Only runs when internetState is true. Each call destroys the previous BannerView and builds a
    /// new one, and Show() is called right after LoadAd, before loading has finished.
    /// </summary>
    public void ProcessRequestBanner() {
        if (GameStateManager.Instance.internetState) {
                RequestBanner();
                bannerView.Show();
        }
    }

    private void RequestBanner()
    {

        string adUnitId = "YOUR_BANNER_AD_UNIT_ID";
        // Destroying the old banner before building a new one keeps at most one banner view alive.
        if (bannerView != null) bannerView.Destroy();
        bannerView = new BannerView(adUnitId, AdSize.SmartBanner, AdPosition.Bottom);
        // All handlers are attached before LoadAd is called, so no event from this load can be
        // missed.
        bannerView.AdLoaded += HandleAdLoaded;
        bannerView.AdFailedToLoad += HandleAdFailedToLoad;
        bannerView.AdOpened += HandleAdOpened;
        bannerView.AdClosing += HandleAdClosing;
        bannerView.AdClosed += HandleAdClosed;
        bannerView.AdLeftApplication += HandleAdLeftApplication;
        bannerView.LoadAd(createAdRequest());
    }

    public void ProcessRequestInterstitial()
    {
        RequestInterstitial();
    }

    /// <summary>
    /// Each call destroys the previous InterstitialAd and creates a new one. That ad shows itself once
    /// loaded, through HandleInterstitialLoaded.
    /// </summary>
    private void RequestInterstitial()
    {

        string adUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";
        if (interstitial != null) interstitial.Destroy();
        interstitial = new InterstitialAd(adUnitId);
        interstitial.AdLoaded += HandleInterstitialLoaded;
        interstitial.AdFailedToLoad += HandleInterstitialFailedToLoad;
        interstitial.AdOpened += HandleInterstitialOpened;
        interstitial.AdClosing += HandleInterstitialClosing;
        interstitial.AdClosed += HandleInterstitialClosed;
        interstitial.AdLeftApplication += HandleInterstitialLeftApplication;
        interstitial.LoadAd(createAdRequest());

    }

 
    /// <summary>
    /// The same settings go into every request: the keyword "game", male gender, not tagged as
    /// child-directed, and a background colour extra given as a hex string without a leading '#'.
    /// </summary>
    public AdRequest createAdRequest()
    {
        return new AdRequest.Builder().AddKeyword("game")
            .SetGender(Gender.Male)
            .TagForChildDirectedTreatment(false)
                .AddExtra("color_bg", "9B30FF")
            .Build();

    }

	/// <summary>
	/// If the ad has not loaded yet, this only logs, and nothing here tries again later.
	/// </summary>
	public void  ShowInterstitial () {
	    // Check to see if the ad is ready.
	    if (interstitial.IsLoaded())
	    {
	        interstitial.Show();
	    }
	    else
	    {
	        MonoBehaviour.print("Interstitial is not ready yet.");
	    }


	}

	#region Banner callback handlers

	/// <summary>
	/// None of the banner handlers changes any state; each one only prints.
	/// </summary>
	public void  HandleAdLoaded (object sender, EventArgs args){
		print ("HandleAdLoaded event received.");
	}
	
	public void  HandleAdFailedToLoad (object sender, AdFailedToLoadEventArgs args){
		print ("HandleFailedToReceiveAd event received with message: "
					+ args.Message);
	}
	
	public void  HandleAdOpened (object sender, EventArgs args){
		print ("HandleAdOpened event received");
	}
	
	/// <summary>
	/// The closing handlers are private while the others are public; this makes no difference to
	/// the subscriptions, which are all made inside the class.
	/// </summary>
	void  HandleAdClosing  (object sender, EventArgs args){
		print ("HandleAdClosing event received");
	}
	
	public void  HandleAdClosed       (object sender, EventArgs args){
		print ("HandleAdClosed event received");
	}

	public void  HandleAdLeftApplication (object sender, EventArgs args){
		print ("HandleAdLeftApplication event received");
	}
	#endregion

	#region Interstitial callback handlers

	/// <summary>
	/// This call is what makes every interstitial appear as soon as it finishes loading.
	/// </summary>
	public void  HandleInterstitialLoaded (object sender, EventArgs args){
		print ("HandleInterstitialLoaded event received.");
		ShowInterstitial();
	}
	
	/// <summary>
	/// A failed load only logs, so no interstitial appears until another request is made.
	/// </summary>
	public void HandleInterstitialFailedToLoad (object sender, AdFailedToLoadEventArgs args){
		print ("HandleInterstitialFailedToLoad event received with message: "
						+ args.Message);
	}
	
	public void  HandleInterstitialOpened (object sender, EventArgs args){
		print ("HandleInterstitialOpened event received");
	}
	
	void  HandleInterstitialClosing (object sender, EventArgs args){
		print ("HandleInterstitialClosing event received");
	}
	
	public void  HandleInterstitialClosed  (object sender, EventArgs args){
		print ("HandleInterstitialClosed event received");
	}

	public void  HandleInterstitialLeftApplication (object sender, EventArgs args){
		print ("HandleInterstitialLeftApplication event received");
	}

	#endregion
}
