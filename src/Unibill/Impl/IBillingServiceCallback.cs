/*
 * Callbacks a billing service reports into: the setup result, purchase outcomes, restore results,
 * active subscriptions and errors.
 */
using System.Collections.Generic;

namespace Unibill.Impl {
	/// <summary>
	/// Retrieve from UnibillConfiguration with BillingPlatformProvider.
	/// </summary>
	public interface IBillingServiceCallback {
	
		void onSetupComplete(bool successful);
		
		/// <summary>
		/// A successful purchase carries a store-specific product id together with a receipt
		/// string.
		/// </summary>
		void onPurchaseSucceeded(string platformSpecificId, string receipt);
		
		void onPurchaseCancelledEvent(string item);
		
		void onPurchaseRefundedEvent(string item);
		
		void onPurchaseFailedEvent(string item);
		
		void onTransactionsRestoredSuccess();
		
		void onTransactionsRestoredFail(string error);
		
		void onActiveSubscriptionsRetrieved(IEnumerable<string> subscriptions);
		
		/// <summary>
		/// There are two logError overloads: one takes format arguments and one takes none.
		/// </summary>
		void logError(UnibillError error, params object[] args);
        void logError(UnibillError error);		
	}
}
