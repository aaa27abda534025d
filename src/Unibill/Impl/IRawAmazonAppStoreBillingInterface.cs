/*
 * Raw Amazon Appstore binding: initialise with the Amazon billing service, request item data,
 * purchase and restore.
 */
using Unibill;
using Uniject;

namespace Unibill.Impl {
	public interface IRawAmazonAppStoreBillingInterface
	{
		
		void initialise(AmazonAppStoreBillingService amazon);		
		
		void initiateItemDataRequest(string[] productIds);
		
		void initiatePurchaseRequest(string productId);
		
		void restoreTransactions();
		
	}
}
