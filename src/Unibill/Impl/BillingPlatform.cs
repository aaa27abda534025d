/*
 * Lists the store platforms billing can target, plus the Unity editor.
 */
namespace Unibill.Impl {

	public enum BillingPlatform {
		GooglePlay,
		AmazonAppstore,
		SamsungApps,
		AppleAppStore,
		MacAppStore,
		WindowsPhone8,
		Windows8_1,
		UnityEditor
	}
}
