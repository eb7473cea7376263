/*
 * Boots the game through the Play harness and checks the ad networks' console lines for the
 * start-up delay, per-location rotation, fallback after repeated Chartboost failures, rewarded
 * videos and the Amazon market. The market is set right after Start and before any wait, so the
 * start-up configuration reads it. Printed() clears the buffer, so each assert sees only what
 * printed since the previous call.
 */
using ChartboostSDK;
using UnityEngine;
using Xunit;

public class AdsTests : Play {
	/// <summary>
	/// Waits past the ad delay, then drains the output so callers start from an empty buffer.
	/// </summary>
	AdsManager Boot(Market market) {
		Start("boot");
		AdsManager.Instance.market = market;
		Do("wait 3.1");
		Printed();
		return AdsManager.Instance;
	}

	[Fact]
	public void AdsRunAtStartShowsItsLocationsAdOnceTheDelayHasPassed() {
		// At 0.1s after boot the first Play press shows no interstitial.
		Start("boot", "wait 0.1", "click OnBtnPlay", "wait 0.04");
		Assert.DoesNotContain("Chartboost: interstitial", Printed());
		// About three seconds later the same press does.
		Do("click OnBtnBack", "wait 3", "click OnBtnPlay", "wait 0.04");
		Assert.Contains("Chartboost: interstitial at Default", Printed());
	}

	[Fact]
	public void MainMenuAdsRotateAndWaitForTheDelay() {
		AdsManager ads = Boot(Market.GooglePlay);
		// One expected line per pass; the fourth pass wraps back to AdColony.
		string[] shown = { "AdColony: video ad in zone zone-gp", "Unity Ads: video ad", "Chartboost: interstitial at MainMenu", "AdColony: video ad in zone zone-gp" };
		foreach (string ad in shown) {
			// Only the first call prints. The repeated MainMenu call and the Pause call fall
			// inside the delay, as the Equal on the trimmed output requires.
			ads.ShowAds(Location.MainMenu);
			ads.ShowAds(Location.MainMenu);
			ads.ShowAds(Location.Pause);
			Assert.Equal(ad, Printed().Trim());
			// MoreGames is not held back by that delay.
			ads.ShowAds(Location.MoreGames);
			Assert.Contains("Chartboost: more apps at Default", Printed());
			Do("wait 3.1");
		}
	}

	[Fact]
	public void ThreeChartboostFailuresInARowMoveToTheNextOrder() {
		AdsManager ads = Boot(Market.GooglePlay);
		// Two ads advance the rotation so Chartboost comes next.
		ads.ShowAds(Location.MainMenu);
		Do("wait 3.1");
		ads.ShowAds(Location.MainMenu);
		Do("wait 3.1");
		Chartboost.interstitialsFail = true;
		Printed();
		for (int i = 0; i < 3; i++)
			ads.ShowAds(Location.MainMenu);
		// Counts occurrences by splitting: n matches give n + 1 pieces.
		Assert.Equal(3, Printed().Split("Chartboost: no interstitial at MainMenu").Length - 1);
		// The fourth call leaves Chartboost for AdColony.
		ads.ShowAds(Location.MainMenu);
		Assert.Contains("AdColony: video ad", Printed());
	}

	[Fact]
	public void RewardedAdsRotateAndSayWhetherAVideoStarted() {
		AdsManager ads = Boot(Market.GooglePlay);
		// Three calls with no wait between them each start a video, in turn from AdColony, Unity
		// Ads and Chartboost.
		Assert.True(ads.ShowAdsReward());
		Assert.True(ads.ShowAdsReward());
		Assert.True(ads.ShowAdsReward());
		Assert.Equal(new[] { "AdColony: rewarded video in zone zone-gp-reward", "Unity Ads: rewarded video in zone rewardedVideo", "Chartboost: rewarded video at Default" },
			Printed().TrimEnd().Split('\n'));

		Start("boot");
		AdsManager.Instance.market = Market.Amazon;
		AdsManager.Instance.adcolonyAppId_Amazon = "";
		Do("wait 0.1");
		// With the Amazon AdColony app id empty, the first call starts nothing and returns false.
		// The second succeeds without touching Unity Ads.
		Assert.False(AdsManager.Instance.ShowAdsReward());
		Assert.True(AdsManager.Instance.ShowAdsReward());
		Assert.DoesNotContain("Unity Ads", Printed());
	}

	[Fact]
	public void OnAmazonAdColonyGetsTheAmazonIdsAndUnityAdsIsNeverUsed() {
		Start("boot");
		AdsManager.Instance.market = Market.Amazon;
		Do("wait 3.1");
		AdsManager.Instance.ShowAds(Location.MainMenu);
		Do("wait 3.1");
		AdsManager.Instance.ShowAds(Location.MainMenu);
		Do("click OnBtnExit", "wait 1.3");
		string printed = Printed();
		Assert.Contains("AdColony: configured app app-amazon, zones zone-amazon, zone-amazon-reward", printed);
		// Two AdColony lines in the Amazon zone appear over the two MainMenu calls and the exit.
		Assert.Equal(2, printed.Split("AdColony: video ad in zone zone-amazon").Length - 1);
		Assert.DoesNotContain("Unity Ads", printed);
		Assert.True(Engine.Quit);
	}
}
