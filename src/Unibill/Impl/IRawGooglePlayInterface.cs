using Unibill;
using Uniject;
using UnityEngine;

namespace Unibill.Impl {
	/// <summary>
	/// A binding to the native Google Play plugin.
	/// This may change without notice.
	/// 
	/// This code is largely driven by:
	/// http://developer.android.com/google/play/billing/billing_integrate.html
	/// </summary>
	public interface IRawGooglePlayInterface
	{

        /// <summary>
        /// The callback service receives the results. The public key and product ids are given to
        /// the plugin at setup.
        /// </summary>
        void initialise(GooglePlayBillingService callback,
                        string publicKey,
                        string[] productIds);
		
		void pollForConsumables();
		
		void purchase(string product);
		
		void restoreTransactions();
	}
}
