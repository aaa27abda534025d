/// <summary>
/// The SKU product type: managed, unmanaged or subscription.
/// You should not need to use this directly - it is an internal enum.	
/// </summary>
public enum PurchaseType {
	/// <summary>
	/// Member order fixes the integer values, so Consumable is 0.
	/// </summary>
	Consumable,
	NonConsumable,
	Subscription
}
