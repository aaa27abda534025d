/*
 * StoreKit binding: initialise with the Apple service, check that payments are available, request
 * product data, purchase and restore.
 */
using Unibill;

namespace Unibill.Impl {
	public interface IStoreKitPlugin
	{
		void initialise(AppleAppStoreBillingService callback);
		
		bool storeKitPaymentsAvailable();
		
		void storeKitRequestProductData(string productIdentifiers, string[] productIds);
		
		void storeKitPurchaseProduct(string productId);
		
		void storeKitRestoreTransactions();
	}
}
