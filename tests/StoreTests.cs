/*
 * Drives the game with scripted clicks and waits through Play, then checks the store, ad banners
 * and interstitials, and analytics against game state, drawn text, saved prefs and recorded
 * screens. Each test begins from a fresh start screen or gameplay. Unibiller and
 * Engine.Reachability are set by hand to decide whether billing succeeds and whether the network
 * is up.
 */
using UnityEngine;
using Xunit;

/// <summary>The store, ads and analytics.</summary>
public class StoreTests {
	/// <summary>
	/// Ok dismisses the message shown after each purchase attempt, so it is clicked before the next
	/// buy.
	/// </summary>
	const string BuyFiveSticks = "click 580 188", BuyGoldPack = "click 580 472", Ok = "click 512 435";

	[Fact]
	public void StoreSellsDynamiteForGoldAndGoldPacksOnlyThroughBilling() {
		Play.ToStartScreen();
		Play.Run("click 980 50", "show");
		Assert.True(Play.Gsm.GUIManager.storeGUI.gameObject.activeSelf);
		Assert.True(Play.Gsm.isPaused);
		Assert.True(Play.Gsm.GUIManager.startScreenPlayButton.disabled);
		Assert.True(Play.Drawn("\"5 dynamite sticks for 5000 gold\""));

		Play.Run(BuyFiveSticks, "show");
		Assert.True(Play.Drawn("You do not have enough gold to buy this item!"));
		Assert.Equal(0, Play.Gsm.dynamites);
		// 6000 gold covers the 5000 price, leaving 6000 - 5000 = 1000.
		Play.Gsm.totalDollars = 6000;
		Play.Run(Ok, BuyFiveSticks, "show");
		Assert.True(Play.Drawn("You have successfully purchased 5 dynamite sticks"));
		Assert.Equal(5, Play.Gsm.dynamites);
		Assert.Equal(1000, Play.Gsm.totalDollars);
		Assert.Equal(5, PlayerPrefs.GetInt("testDYNAMITES"));
		Assert.Contains("Local Purchase Complete:5 dynamites for Gold 5000", GoogleAnalytics.instance.screens);

		// Without a paid purchase queued, billing fails and the gold total stays at 1000.
		Play.Run(Ok, BuyGoldPack, "wait 0.1", "show");
		Assert.True(Play.Drawn("An error occurred while trying to purchase item"));
		Assert.Equal(1000, Play.Gsm.totalDollars);
		Unibiller.PayNextPurchase();
		// The paid pack adds 60000, so 1000 + 60000 = 61000.
		Play.Run(Ok, BuyGoldPack, "wait 0.1", "show");
		Assert.Equal(61000, Play.Gsm.totalDollars);
		Assert.Contains("In App Purchase Complete: 60000 Gold Nuggets", GoogleAnalytics.instance.screens);
		Engine.Reachability = NetworkReachability.NotReachable;
		Play.Run(BuyGoldPack, "wait 0.1", "show");
		Assert.True(Play.Drawn("Unable to Connect to the Internet!"));

		Play.Run(Ok, "click 832 114");
		Assert.False(Play.Gsm.GUIManager.storeGUI.gameObject.activeSelf);
		Assert.False(Play.Gsm.GUIManager.showingStore);
		Assert.False(Play.Gsm.GUIManager.startScreenPlayButton.disabled);
		Assert.False(Play.Gsm.GUIManager.worldIcon2.disabled);
	}

	[Fact]
	public void BannerFollowsTheScreensAndPauseShowsAnInterstitialWhileOnline() {
		Play.ToStartScreen();
		Assert.False(Play.Gsm.adMobScript.bannerView.Visible);
		Play.Run(Play.PlayButton);
		Assert.True(Play.Gsm.adMobScript.bannerView.Visible);
		GoogleMobileAds.Api.BannerView first = Play.Gsm.adMobScript.bannerView;
		// A new banner request hides the earlier view and shows the replacement.
		Play.Gsm.adMobScript.ProcessRequestBanner();
		Assert.False(first.Visible);
		Assert.True(Play.Gsm.adMobScript.bannerView.Visible);
		Play.Run(Play.World1, Play.Level(1), "wait 2");
		Assert.False(Play.Gsm.adMobScript.bannerView.Visible);
		Assert.Null(Play.Gsm.adMobScript.interstitial);
		Play.Run(Play.CloseTutorial, "wait 4", Play.Pause, "wait 0.2");
		Assert.True(Play.Gsm.adMobScript.interstitial.Visible);

		// Restarting with the network down means no banner is ever created.
		Play.Start();
		Engine.Reachability = NetworkReachability.NotReachable;
		Play.Run("wait 4", Play.PlayButton);
		Assert.False(Play.Gsm.internetState);
		Assert.Null(Play.Gsm.adMobScript.bannerView);
	}

	[Fact]
	public void AnalyticsHearsOfTheGameAndLevelStart() {
		Play.ToGamePlay();
		// The exact order is checked, so any extra event recorded before gameplay fails this test.
		Assert.Equal(new[] { "Game Started", "Level Started: 1" }, GoogleAnalytics.instance.screens.ToArray());
	}
}
