using Unibill;

namespace Unibill.Impl {
	/// <summary>
	/// A representation of the billing service on a platform. This
	/// interface should be implemented by a billing service before handing off to UnibillConfiguration.
	/// </summary>
	public interface IBillingService{
		
		/// <summary>
		/// Each store implements this interface. Results come back through the biller passed to
		/// initialise.
		/// </summary>
		void initialise(IBillingServiceCallback biller);
		
		void purchase(string item);
		
		void restoreTransactions();
		
	}
}
