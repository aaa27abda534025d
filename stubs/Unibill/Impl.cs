// Stand-in for the rest of the Unibill plugin: empty types, only so that the plugin's interfaces under
// src/Unibill/Impl compile. Nothing calls them.
namespace Unibill.Impl {
	public enum UnibillError {}
	public class PostParameter {}
	public class GooglePlayBillingService {}
	public class AmazonAppStoreBillingService {}
	public class AppleAppStoreBillingService {}
	public class SamsungAppsBillingService {}
}

namespace MiniJSON {
	static class Json {}
}
