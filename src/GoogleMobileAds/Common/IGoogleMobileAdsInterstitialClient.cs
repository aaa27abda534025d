using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common {
  /// <summary>
  /// IsLoaded is the only query here. Every other call returns nothing.
  /// </summary>
  internal interface IGoogleMobileAdsInterstitialClient {
    // Creates an interstitial
    void CreateInterstitialAd(string adUnitId);

    // Loads an interstitial ad.
    void LoadAd(AdRequest request);

    // Checks whether the interstitial ad is loaded.
    bool IsLoaded();

    // Shows an interstitial ad.
    void ShowInterstitial();

    // destroys the interstitial
    void DestroyInterstitial();
  }
}
