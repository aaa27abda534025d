/*
 * Ad lifecycle callbacks: load success or failure, open, closing, closed, left application.
 */
namespace GoogleMobileAds.Common {
  internal interface IAdListener {
    void FireAdLoaded();
    void FireAdFailedToLoad(string message);
    void FireAdOpened();
    void FireAdClosing();
    void FireAdClosed();
    void FireAdLeftApplication();
  }
}
