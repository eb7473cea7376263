// Stand-ins for the ad SDKs (AdColony, Unity Ads with its UnityAdsHelper, Chartboost): no network;
// each prints what it shows, and AdsManager's own code decides which one it calls.
using System;
using System.Collections.Generic;
using ChartboostSDK;
using UnityEngine.Advertisements;

public static class AdColony {
	static readonly HashSet<string> zones = new HashSet<string>();

	public static Action<bool, string, int> OnV4VCResult;

	/// <summary>
	/// A configured zone has its videos available.
	/// </summary>
	public static void Configure(string version, string appId, params string[] zoneIds) {
		zones.Clear();
		zones.UnionWith(zoneIds);
		Console.WriteLine($"AdColony: configured app {appId}, zones {string.Join(", ", zoneIds)}");
	}

	public static bool IsVideoAvailable(string zoneId) {
		return zoneId != null && zones.Contains(zoneId);
	}

	public static bool IsV4VCAvailable(string zoneId) {
		return IsVideoAvailable(zoneId);
	}

	public static void ShowVideoAd(string zoneId) {
		Console.WriteLine("AdColony: video ad in zone " + zoneId);
	}

	public static void OfferV4VC(bool popup, string zoneId) {
		Console.WriteLine("AdColony: rewarded video in zone " + zoneId);
		// The result arrives at once, before OfferV4VC returns, and is always a success with an
		// amount of 1; the AdColony SDK reports only after the video has played.
		OnV4VCResult?.Invoke(true, zoneId, 1);
	}

	internal static void Reset() {
		zones.Clear();
	}
}

public static class UnityAdsHelper {
	public static bool IsReady(string zone) {
		return Advertisement.IsReady();
	}

	public static void ShowAd(string zone, Action handleFinished) {
		Console.WriteLine("Unity Ads: rewarded video in zone " + zone);
		handleFinished();
	}
}

namespace UnityEngine.Advertisements {
	public static class Advertisement {
		static bool ready;

		public static void Initialize(string gameId) {
			ready = true;
			Console.WriteLine("Unity Ads: initialized for game " + gameId);
		}

		/// <summary>
		/// True as soon as Initialize has run, whereas Unity Ads is ready only once an ad has been
		/// fetched.
		/// </summary>
		public static bool IsReady() {
			return ready;
		}

		public static void Show() {
			Console.WriteLine("Unity Ads: video ad");
		}

		internal static void Reset() {
			ready = false;
		}
	}
}

namespace ChartboostSDK {
	public class CBLocation {
		readonly string name;

		CBLocation(string name) {
			this.name = name;
		}

		public static readonly CBLocation Default = new CBLocation("Default");
		public static readonly CBLocation MainMenu = new CBLocation("MainMenu");

		public override string ToString() {
			return name;
		}
	}

	public enum CBImpressionError {
		NoAdFound
	}

	public static class Chartboost {
		static readonly HashSet<CBLocation> videos = new HashSet<CBLocation>();

		/// <summary>
		/// Only tests set it: every interstitial then fails to load.
		/// </summary>
		public static bool interstitialsFail;

		public static event Action<CBLocation> didCloseInterstitial;
		public static event Action<CBLocation> didDisplayInterstitial;
		public static event Action<CBLocation> didClickInterstitial;
		public static event Action<CBLocation, CBImpressionError> didFailToLoadInterstitial;
		public static event Action<CBLocation, int> didCompleteRewardedVideo;

		public static void showInterstitial(CBLocation location) {
			if (interstitialsFail) {
				Console.WriteLine("Chartboost: no interstitial at " + location);
				didFailToLoadInterstitial?.Invoke(location, CBImpressionError.NoAdFound);
				return;
			}
			Console.WriteLine("Chartboost: interstitial at " + location);
			didDisplayInterstitial?.Invoke(location);
			didCloseInterstitial?.Invoke(location);
		}

		public static void cacheRewardedVideo(CBLocation location) {
			videos.Add(location);
		}

		public static bool hasRewardedVideo(CBLocation location) {
			return videos.Contains(location);
		}

		public static void showRewardedVideo(CBLocation location) {
			Console.WriteLine("Chartboost: rewarded video at " + location);
			videos.Remove(location);
			didCompleteRewardedVideo?.Invoke(location, 1);
		}

		public static void cacheMoreApps(CBLocation location) {
			Console.WriteLine("Chartboost: more apps cached at " + location);
		}

		public static void showMoreApps(CBLocation location) {
			Console.WriteLine("Chartboost: more apps at " + location);
		}

		internal static void Reset() {
			videos.Clear();
			interstitialsFail = false;
		}
	}
}
