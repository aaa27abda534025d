using Unibill;
using MiniJSON;

namespace Unibill.Impl {
	/// <summary>
	/// Represents the current state of the biller.
	/// </summary>
	public enum BillerState
	{
		/// <summary>
		/// INITIALISING is 0, so an unset field starts in this state.
		/// </summary>
		INITIALISING,
		INITIALISED,
		INITIALISED_WITH_ERROR,
		INITIALISED_WITH_CRITICAL_ERROR
	}
}
