/*
 * Supplies the raw per-store bindings, an HTTP client and a level-load listener for billing
 * services.
 */
using Unibill;
using Uniject;

namespace Unibill.Impl {
  public interface IRawBillingPlatformProvider {   
  	IRawGooglePlayInterface getGooglePlay();
  	IRawAmazonAppStoreBillingInterface getAmazon();
	IStoreKitPlugin getStorekit();
    IRawSamsungAppsBillingService getSamsung();
    IHTTPClient getHTTPClient();		
    Uniject.ILevelLoadListener getLevelLoadListener();
  }
}
