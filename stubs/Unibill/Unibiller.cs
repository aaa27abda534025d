// Stand-in for the Unibill billing plugin: the events and calls the game uses. No store is reached:
// every purchase is answered unpaid, unless a test's own call to PayNextPurchase asked for one paid answer.
using System;

public static class Unibiller {
	public static event Action<UnibillState> onBillerReady;
	public static event Action<PurchaseEvent> onPurchaseCompleteEvent;
	public static event Action<PurchasableItem> onPurchaseFailed;
	public static event Action<PurchasableItem> onPurchaseCancelled;
	static bool payNext;

	public static void Initialise() {
		if (onBillerReady != null) onBillerReady(UnibillState.SUCCESS);
	}

	public static void initiatePurchase(string purchasableId) {
		PurchasableItem item = new PurchasableItem(purchasableId);
		if (payNext) {
			payNext = false;
			if (onPurchaseCompleteEvent != null) onPurchaseCompleteEvent(new PurchaseEvent(item));
		}
		else if (onPurchaseFailed != null) {
			onPurchaseFailed(item);
		}
	}

	/// <summary>For tests only: the next purchase is answered paid, once.</summary>
	public static void PayNextPurchase() { payNext = true; }
}

public class PurchasableItem {
	public string Id { get; private set; }
	public PurchasableItem(string id) { Id = id; }
}

public class PurchaseEvent {
	public PurchasableItem PurchasedItem { get; private set; }
	public PurchaseEvent(PurchasableItem item) { PurchasedItem = item; }
}
