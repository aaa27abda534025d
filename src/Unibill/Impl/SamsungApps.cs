/*
 * Samsung Apps billing: a mode enum with production, forced success and forced failure, plus the
 * raw binding.
 */
using Unibill;
using System;
using Uniject;
using UnityEngine;

namespace Unibill.Impl {
	public enum SamsungAppsMode {
		PRODUCTION,
		ALWAYS_SUCCEED,
		ALWAYS_FAIL
	}

	public interface IRawSamsungAppsBillingService
	{

		void initialise(SamsungAppsBillingService samsung);
		
		void getProductList(String json);
		
		void initiatePurchaseRequest(string productId);
		
		void restoreTransactions();
	}
}
