/*
 * A single ad controller that survives scene loads and chooses which ad network to use for each
 * request. Start picks the AdColony ids for the configured market, starts Unity Ads on Google
 * Play, and starts the cooldown. Update then counts the cooldown down until interstitials are
 * allowed again. ShowAds handles interstitials for each screen, and ShowAdsReward handles rewarded
 * videos. Each one rotates through provider orders with its own counter. Chartboost callbacks,
 * wired while the component is enabled, restart the cooldown when an interstitial appears, and
 * they move the main-menu rotation on after repeated load failures.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using ChartboostSDK;

public class AdsManager : MonoBehaviour {
	
	/// <summary>
	/// Selects which set of AdColony ids Start copies into the active fields, and gates every Unity
	/// Ads call.
	/// </summary>
	public Market market;
	
	public string bundleVersion;
	public string adcolonyAppId_GP;
	public string adcolonyZone_GP;
	public string adcolonyZoneV4VC_GP;
	public string adcolonyAppId_Amazon;
	public string adcolonyZone_Amazon;
	public string adcolonyZoneV4VC_Amazon;
	public string unityadsGameId;
	public string unityadsZoneV4VC;
	
	public bool adsInMainMenu;
	public bool adsInGarage;
	public bool adsInPreview;
	public bool adsAtPause;
	public bool adsAtMissionEnd;
	public bool adsAtQuit;
	/// <summary>
	/// Cooldown length in seconds. It is copied into timeToShowAdsDelay at Start and again whenever
	/// an interstitial is shown.
	/// </summary>
	public float delayBetweenAds;
	public bool autoLoadNextScene;
	public string levelName;

	/// <summary>
	/// Cycles 0, 1, 2 and picks the main-menu provider order. It advances in ResetAdsTimer and
	/// after every third main-menu Chartboost load failure.
	/// </summary>
	private int curAdsId;
	/// <summary>
	/// Cycles 0, 1, 2 and advances on every ShowAdsReward call, whether or not a video was found.
	/// </summary>
	private int curAdsV4VCId;
	
	private string adcolonyAppId;
	private string adcolonyZone;
	private string adcolonyZoneV4VC;
	
	/// <summary>
	/// Starts false, so the first interstitial waits a full delayBetweenAds.
	/// </summary>
	private bool itsTimeToShowAds;
	private float timeToShowAdsDelay;
	/// <summary>
	/// Counts main-menu Chartboost load failures. It returns to 0 on the third failure or in
	/// ResetAdsTimer.
	/// </summary>
	private int fail;

	
	public static AdsManager Instance {
		get;
		private set;
	}
	/// <summary>
	/// The first instance persists across scene loads. Any later copy is destroyed at once, so
	/// Instance keeps pointing at the first one.
	/// </summary>
	private void Awake() {
		if (Instance) {
			DestroyImmediate(gameObject);
		}
		else {
			DontDestroyOnLoad(gameObject);	
			Instance = this;
		}
	}
	
	/// <summary>
	/// These subscriptions are paired with the removals in OnDisable, so a disabled or destroyed
	/// manager gets no Chartboost callbacks.
	/// </summary>
	private void OnEnable() {
		Chartboost.didCloseInterstitial += didCloseInterstitial;
		Chartboost.didDisplayInterstitial += didDisplayInterstitial;
		Chartboost.didFailToLoadInterstitial += didFailToLoadInterstitial;
		Chartboost.didClickInterstitial += didClickInterstitial;
		Chartboost.didCompleteRewardedVideo += didCompleteRewardedVideo;
	}
	private void OnDisable() {
		Chartboost.didCloseInterstitial -= didCloseInterstitial;
		Chartboost.didDisplayInterstitial -= didDisplayInterstitial;
		Chartboost.didFailToLoadInterstitial -= didFailToLoadInterstitial;
		Chartboost.didClickInterstitial -= didClickInterstitial;
		Chartboost.didCompleteRewardedVideo -= didCompleteRewardedVideo;
	}
	
	
	private void Start () {	
		// This assigns the handler rather than adding it, so OnV4VCResult becomes the only
		// receiver of AdColony rewarded results.
		AdColony.OnV4VCResult = OnV4VCResult;
		
		if (market == Market.GooglePlay) {
			if (unityadsGameId != null && !unityadsGameId.Equals(string.Empty))
				Advertisement.Initialize (unityadsGameId);
		}
		
		// Determine AdColony info base on market type enum
		switch (market) {
			// The switch has no default case, so for any other market the three AdColony fields
			// stay null and the Configure check below skips AdColony.
			case Market.GooglePlay:
				adcolonyAppId = adcolonyAppId_GP;
				adcolonyZone = adcolonyZone_GP;
				adcolonyZoneV4VC = adcolonyZoneV4VC_GP;
				break;
			case Market.Amazon:
				adcolonyAppId = adcolonyAppId_Amazon;
				adcolonyZone = adcolonyZone_Amazon;
				adcolonyZoneV4VC = adcolonyZoneV4VC_Amazon;
				break;
		}
		
		if (adcolonyAppId != null && !adcolonyAppId.Equals(string.Empty))
			AdColony.Configure(bundleVersion, adcolonyAppId, adcolonyZone, adcolonyZoneV4VC);
		
		// The cooldown starts full, so ads are locked for the first delayBetweenAds seconds.
		timeToShowAdsDelay = delayBetweenAds;
		
		// LoadScene takes effect after this frame, so the caching call below still runs, and this
		// object survives the load.
		if (autoLoadNextScene)
			SceneManager.LoadScene (levelName);
		
		// Prefetches the Chartboost More Apps page that ShowAds opens for Location.MoreGames.
		Chartboost.cacheMoreApps(CBLocation.Default);
	}
	
	/// <summary>
	/// Time.deltaTime is scaled, so while GameController's pause sets timeScale to 0 the cooldown
	/// stops. For example, with a delay of 60, the flag turns true after 60 unpaused seconds and
	/// stays true until a shown ad clears it.
	/// </summary>
	private void Update () {
		if (!itsTimeToShowAds) {
			timeToShowAdsDelay -= Time.deltaTime;
			if (timeToShowAdsDelay < 0.0f) {
				itsTimeToShowAds = true;
			}
		}
	}
	
	/// <summary>
	/// Every location except Quit and MoreGames needs both its own toggle and an elapsed cooldown.
	/// Quit always ends by scheduling ExitFromApp, and MoreGames ignores the cooldown.
	/// </summary>
	public void ShowAds (Location loc) {
		switch (loc) {
		case Location.MainMenu:
			if (adsInMainMenu && itsTimeToShowAds) {
				// Order for 0: AdColony, then Unity Ads, then Chartboost. For 1: Unity Ads first,
				// then AdColony, then Chartboost. For 2: Chartboost only. For example, when
				// AdColony plays at 0, ResetAdsTimer moves to 1, so the next menu ad tries Unity
				// Ads first.
				switch (curAdsId) {
				case 0:
					if (AdColony.IsVideoAvailable(adcolonyZone)) {
						AdColony.ShowVideoAd (adcolonyZone);
						ResetAdsTimer ();
					}
					else if (market == Market.GooglePlay && Advertisement.IsReady ()) {
						Advertisement.Show ();
						ResetAdsTimer ();
					}
					else {
						// No timer reset happens here. didDisplayInterstitial resets it only if
						// Chartboost actually displays, and a load failure counts toward the
						// rotation instead.
						Chartboost.showInterstitial(CBLocation.MainMenu);
					}
					break;
				case 1:
					if (market == Market.GooglePlay && Advertisement.IsReady ()) {
						Advertisement.Show ();
						ResetAdsTimer ();
					}
					else if (AdColony.IsVideoAvailable(adcolonyZone)) {
						AdColony.ShowVideoAd (adcolonyZone);
						ResetAdsTimer ();
					}
					else {
						Chartboost.showInterstitial(CBLocation.MainMenu);
					}
					break;
				case 2:
					Chartboost.showInterstitial(CBLocation.MainMenu);
					break;
				}
			}	
			break;
		case Location.Garage:
			if (adsInGarage && itsTimeToShowAds) {
				// When this displays, didDisplayInterstitial restarts the cooldown but leaves
				// curAdsId unchanged, because only the MainMenu location advances the rotation.
				Chartboost.showInterstitial(CBLocation.Default);
			}	
			break;
		case Location.Preview:
			if (adsInPreview && itsTimeToShowAds) {
				Chartboost.showInterstitial(CBLocation.Default);
			}
			break;
		case Location.Pause:
			if (adsAtPause && itsTimeToShowAds) {
				Chartboost.showInterstitial(CBLocation.Default);
			}
			break;
		case Location.MissionEnd:
			if (adsAtMissionEnd && itsTimeToShowAds) {
				Chartboost.showInterstitial(CBLocation.Default);
			}
			break;
		case Location.Quit:
			if (adsAtQuit) {
				// On Google Play the app waits 2.5 s after any video starts before it quits, and
				// 1.2 s on the other paths. No timer reset is done because the app is closing.
				if (market == Market.GooglePlay) {
					if (Advertisement.IsReady () && itsTimeToShowAds) {
						Advertisement.Show ();
					}
					else if (AdColony.IsVideoAvailable(adcolonyZone) && itsTimeToShowAds) {
						AdColony.ShowVideoAd (adcolonyZone);
					}
					// Invoke finds ExitFromApp by its string name, so renaming that method
					// requires updating these strings.
					Invoke ("ExitFromApp", 2.5f);
				}
				else {
					Invoke ("ExitFromApp", 1.2f);
				}
			}
			else {
				Invoke ("ExitFromApp", 1.2f);
			}
			break;
		case Location.MoreGames:
			Chartboost.showMoreApps(CBLocation.Default);
			break;
		}
	}
	
	/// <summary>
	/// The return value says whether some provider was started, not whether the reward was earned.
	/// The reward arrives later through RewardUser. This path checks no cooldown and resets no
	/// timer.
	/// </summary>
	public bool ShowAdsReward() {
		bool isReady = false;
		// Order for 0: AdColony, then Unity Ads, then Chartboost. For 1: Unity Ads, then AdColony,
		// then Chartboost. For 2: Chartboost, then Unity Ads, then AdColony.
		switch (curAdsV4VCId) {
			case 0:
				if (AdColony.IsV4VCAvailable(adcolonyZoneV4VC)) {
					isReady = true;
					AdColony.OfferV4VC (true, adcolonyZoneV4VC);
					// While another network plays, a Chartboost rewarded video is cached so it can
					// serve as the fallback on a later call.
					if (!Chartboost.hasRewardedVideo(CBLocation.Default)) {
						Chartboost.cacheRewardedVideo(CBLocation.Default);
					}
				}
				else if (market == Market.GooglePlay && UnityAdsHelper.IsReady (unityadsZoneV4VC)) {
					isReady = true;
					UnityAdsHelper.ShowAd (unityadsZoneV4VC, RewardUser);
					if (!Chartboost.hasRewardedVideo(CBLocation.Default)) {
						Chartboost.cacheRewardedVideo(CBLocation.Default);
					}
				}
				else if (Chartboost.hasRewardedVideo(CBLocation.Default)) {
					isReady = true;
					Chartboost.showRewardedVideo(CBLocation.Default);
				}
				else {
					if (!Chartboost.hasRewardedVideo(CBLocation.Default)) {
						Chartboost.cacheRewardedVideo(CBLocation.Default);
					}
					// Nothing was ready. Chartboost was asked to cache, and false tells the caller
					// that no video started.
					isReady = false;
				}
				break;
			case 1:
				if (market == Market.GooglePlay && UnityAdsHelper.IsReady (unityadsZoneV4VC)) {
					isReady = true;
					UnityAdsHelper.ShowAd (unityadsZoneV4VC, RewardUser);
					if (!Chartboost.hasRewardedVideo(CBLocation.Default)) {
						Chartboost.cacheRewardedVideo(CBLocation.Default);
					}
				}
				else if (AdColony.IsV4VCAvailable(adcolonyZoneV4VC)) {
					isReady = true;
					AdColony.OfferV4VC (true, adcolonyZoneV4VC);
					if (!Chartboost.hasRewardedVideo(CBLocation.Default)) {
						Chartboost.cacheRewardedVideo(CBLocation.Default);
					}
				}
				else if (Chartboost.hasRewardedVideo(CBLocation.Default)) {
					isReady = true;
					Chartboost.showRewardedVideo(CBLocation.Default);
				}
				else {
					if (!Chartboost.hasRewardedVideo(CBLocation.Default)) {
						Chartboost.cacheRewardedVideo(CBLocation.Default);
					}
					isReady = false;
				}
				break;
			case 2:
					if (Chartboost.hasRewardedVideo(CBLocation.Default)) {
						isReady = true;
						Chartboost.showRewardedVideo(CBLocation.Default);
					}
					else if (market == Market.GooglePlay && UnityAdsHelper.IsReady (unityadsZoneV4VC)) {
						isReady = true;
						UnityAdsHelper.ShowAd (unityadsZoneV4VC, RewardUser);
						if (!Chartboost.hasRewardedVideo(CBLocation.Default)) {
							Chartboost.cacheRewardedVideo(CBLocation.Default);
						}
					}
					else if (AdColony.IsV4VCAvailable(adcolonyZoneV4VC)) {
						isReady = true;
						AdColony.OfferV4VC (true, adcolonyZoneV4VC);
						if (!Chartboost.hasRewardedVideo(CBLocation.Default)) {
							Chartboost.cacheRewardedVideo(CBLocation.Default);
						}
					}
					else {
						if (!Chartboost.hasRewardedVideo(CBLocation.Default)) {
							Chartboost.cacheRewardedVideo(CBLocation.Default);
						}
						isReady = false;
					}
				break;
		}
		
		// The rotation advances even when isReady is false. For example, three calls starting at 0
		// use orders 0, 1 and 2, then return to 0.
		curAdsV4VCId++;
		if (curAdsV4VCId == 3) {
			curAdsV4VCId = 0;
		}
		return isReady;
	}
	
	/// <summary>
	/// This is the shared reward sink for all three networks: the UnityAdsHelper callback, AdColony
	/// results and Chartboost completions.
	/// </summary>
	private void RewardUser() {
	}
	
	/// <summary>
	/// Only successful AdColony results reach RewardUser. The name and amount are ignored.
	/// </summary>
	private void OnV4VCResult (bool success, string name, int amount) {
		if (success)
			RewardUser();
	}
	
	private void didCloseInterstitial(CBLocation location) {
		WaitAds(false);
	}
	
	/// <summary>
	/// A MainMenu display advances the rotation through ResetAdsTimer. Other locations only restart
	/// the cooldown and leave curAdsId and fail untouched.
	/// </summary>
	void didDisplayInterstitial(CBLocation location) {
		WaitAds(true);
		if (location == CBLocation.MainMenu) {
			ResetAdsTimer();
		}
		else {
			itsTimeToShowAds = false;
			timeToShowAdsDelay = delayBetweenAds;
		}
	}
	
	private void didClickInterstitial(CBLocation location) {
		WaitAds(false);
	}
	
	void didCompleteRewardedVideo(CBLocation location, int reward) {
		RewardUser();
	}
	
	/// <summary>
	/// Only MainMenu failures count. For example, with fail at 2 and curAdsId at 2, one more
	/// failure sets fail to 0 and wraps curAdsId to 0.
	/// </summary>
	void didFailToLoadInterstitial(CBLocation location, CBImpressionError error) {
		if (location == CBLocation.MainMenu) {
			fail++;
			if (fail == 3) {
				fail = 0;
				curAdsId++;
				if (curAdsId == 3) {
					curAdsId = 0;
				}
			} 
		}
	}

	private void WaitAds(bool wait) {
	}
	
	private void ExitFromApp() {
		Application.Quit();
	}

	/// <summary>
	/// Moves the main-menu rotation on, closes the ad window for delayBetweenAds seconds, and
	/// clears the failure count.
	/// </summary>
	private void ResetAdsTimer() {
		curAdsId++;
		if (curAdsId == 3) {
			curAdsId = 0;
		}
		itsTimeToShowAds = false;
		timeToShowAdsDelay = delayBetweenAds;
		fail = 0;
	}
}
