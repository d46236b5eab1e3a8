/*
 * Runs a rewarded-video offer cycle and a banner through the Appodeal API. Start initializes the
 * SDK, registers this object for rewarded-video callbacks, and starts both the banner poll and the
 * first offer wait. WaitForAd sleeps a random time, then waits until no race phase is running and
 * the tutorial allows ads, then sets adReward and slides in the offer. ShowVideoAd either spends a
 * ticket and pays at once or shows a loaded video. That video's finished callback pays through
 * GiveReward, and both the finished and closed callbacks restart the wait.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;

public class AdController : MonoBehaviour, IRewardedVideoAdListener {
	public bool showingAdOffer = false;
	public bool showingAd = false;
	public float minAdWait;
	public float maxAdWait;

	/// <summary>
	/// Set when an offer appears. It is paid by GiveReward and reported as a currency event when a
	/// video finishes.
	/// </summary>
	private double adReward;
	private bool showedFirstOffer = false;
	/// <summary>
	/// Guard read by WaitForNewAd. It is set as soon as WaitForAd starts and cleared when a video
	/// is shown or a ticket is spent.
	/// </summary>
	public bool waitingForAd = false;
	
	// This class uses singleton pattern
	private static AdController _instance;
	public static AdController Instance
	{
		get {
			if (!_instance) {
				_instance = (AdController)FindObjectOfType (typeof(AdController));
			}
			return _instance;
		}
	}
	
	void Awake() {
	}

	public DateTime lastTimeAdShown;

	IEnumerator AdBannerCountdown() {
		while (!Appodeal.canShow(8))
			yield return null;
		if (!IAPController.Instance.BoughtAnything) {
			ShowBannerAd ();
		}
	}

	void Start () {
		string appKey = "YOUR_APPODEAL_APP_KEY";
		Appodeal.disableNetwork ("startapp");
		Appodeal.disableNetwork ("inmobi");
		Appodeal.setTabletBanners (true);
		Appodeal.initialize (appKey, 192);
		Appodeal.setRewardedVideoCallbacks (this);
		StartCoroutine (AdBannerCountdown ());
		WaitForNewAd ();
	}

	/// <summary>
	/// Example: number 140, rpps 2, rppt 1 and a second roll of 17 give 2*140 + 1*17*140 = 2660.
	/// The int Range calls exclude their upper bound, so the rolls are 130-159 and 15-19.
	/// </summary>
	void GenerateAdReward() {
		int number = UnityEngine.Random.Range (130, 160);
		adReward = MoneyController.Instance.rpps * number + MoneyController.Instance.rppt * UnityEngine.Random.Range (15, 20) * number;
	}

	public void WaitForNewAdEndWaiting() {
		Debug.Log ("WaitForNewAdEndWaiting()");
		StartCoroutine (WaitForAd());
	}

	public void WaitForNewAd() {
		Debug.Log ("WaitForNewAd()");
		if (!waitingForAd)
			StartCoroutine (WaitForAd());
	}

	IEnumerator WaitForAd() {
		Debug.Log ("WaitForAd()");
		waitingForAd = true;
		// The short wait, one sixth of the range, is used only when this is not the first game
		// start, no offer has been shown yet and the last video was at least 150 seconds ago. For
		// example, a 60-120 s range becomes 10-20 s.
		if (StatsController.Instance.Stats.noOfGameStarts == 1 || showedFirstOffer || (DateTime.Now - lastTimeAdShown < TimeSpan.FromSeconds(150))) {
			Debug.Log ("Long");
			yield return new WaitForSeconds (Random.Range (minAdWait, maxAdWait));
		} else {
			Debug.Log ("Short");
			yield return new WaitForSeconds (Random.Range (minAdWait/6, maxAdWait/6));
		}
		while (GameController.Instance.gameState == GameState.DriveToRace || GameController.Instance.gameState == GameState.CountdownToRace || GameController.Instance.gameState == GameState.Race || GameController.Instance.gameState == GameState.DriveFromRace || !TutorialController.Instance.canShowAd)
			yield return null;
		Debug.Log ("showedFirstOffer");
		showedFirstOffer = true;
		GenerateAdReward ();
		UIController.Instance.AdRewardText.text = adReward.ToGoodString (true);
		UIController.Instance.SlideAdOffer (true);
		showingAdOffer = true;
	}

	/// <summary>
	/// A ticket replaces the video: one is spent and the reward is paid at once.
	/// </summary>
	public void ShowVideoAd() {
		if (TicketsController.Instance.NumberOfTicketsLeft == 0) {
			StartCoroutine (ShowVideoAdCoroutine ());
		} else {
			TicketsController.Instance.NumberOfTicketsLeft--;
			waitingForAd = false;
			GiveReward ();
		}
		showingAdOffer = false;
	}

	IEnumerator ShowVideoAdCoroutine() {
		while (!Appodeal.isLoaded (128))
			yield return null;
		showingAd = true;
		waitingForAd = false;
		lastTimeAdShown = DateTime.Now;
		Appodeal.show(128);
	}

	IEnumerator ClearShowingAdAfterDelay() {
		yield return new WaitForSeconds (3f);
		showingAd = false;
	}

	/// <summary>
	/// An ad shown at the start of a game gets its own reward UI and is not added to
	/// RPEarnedFromAds.
	/// </summary>
	private void GiveReward() {
		if (!GameController.Instance.AdFromStart) {
			UIController.Instance.ShowEarnedPoints (adReward, 0, true);
			StatsController.Instance.Stats.RPEarnedFromAds += adReward;
		} else
			UIController.Instance.ShowEarnedPointsFromStartAd (true);
		StartCoroutine (ClearShowingAdAfterDelay ());
		WaitForNewAd ();
	}

	public void onRewardedVideoLoaded() {
	}

	public void onRewardedVideoFailedToLoad() {
		if (showingAd) {
			if (GameController.Instance.AdFromStart) {
				UIController.Instance.ShowEarnedPointsFromStartAd (false);
			}
			WaitForNewAd ();
			UIController.Instance.ShowNoAdPanel ();
		}
	}

	IEnumerator Mute(bool mute) {
		SoundsController.Instance.Mute (mute);
		yield return null;
	}

	/// <summary>
	/// A time scale of 0 also stalls any pending WaitForSeconds waits until the video ends.
	/// </summary>
	public void onRewardedVideoShown() {
		Time.timeScale = 0;
		StartCoroutine (Mute(true));
	}

	public void onRewardedVideoFinished(int amount, string name) {
		Time.timeScale = 1;
		StartCoroutine (Mute(false));

		// Clamped because casting a larger double to float would give infinity.
		float reward = adReward > Single.MaxValue ? Single.MaxValue : (float) adReward;
		PluginsController.Instance.RegisterCurrencyEvent (GameAnalyticsSDK.GAResourceFlowType.Source, "RP", reward, "adReward", "offeredAd");

		GiveReward ();
	}

	/// <summary>
	/// If the finished callback already restarted the wait, waitingForAd is true and this call
	/// starts nothing.
	/// </summary>
	public void onRewardedVideoClosed(bool finished) {
		Time.timeScale = 1;
		StartCoroutine (Mute (false));
		if (GameController.Instance.AdFromStart) {
			UIController.Instance.ShowEarnedPointsFromStartAd (false);
		}
		WaitForNewAd ();
	}

	public void HideRewardedAd () {
	}

	private void ShowBannerAd() {
		Appodeal.setTabletBanners (true);
		Appodeal.show(8);
	}

	public void CheckIfBought() {
		if (IAPController.Instance.BoughtAnything)
			HideBannerAd ();
	}

	public void HideBannerAd() {
		Debug.Log (string.Format ("Hide banner, BP: {0}, BD: {1}, BB: {2}, BD: {3}, BM: {4}", IAPController.Instance.BoughtPaint, IAPController.Instance.BoughtDyno, IAPController.Instance.BoughtEarningsBonus, IAPController.Instance.BoughtDriveForFree, IAPController.Instance.BoughtMoneyEver));
		Appodeal.hide (4);
	}

	/// <summary>
	/// Stops every coroutine, including the banner poll and any pending wait, and does not start a
	/// new wait. Setting showedFirstOffer to true makes later waits use the long range.
	/// </summary>
	public void ResetGame() {
		showingAdOffer = false;
		showingAd = false;
		waitingForAd = false;
		adReward = 0;
		showedFirstOffer = true;
		StopAllCoroutines ();
	}

	private void OnApplicationFocus(bool hasFocus) {
		if (hasFocus) {
			Appodeal.onResume ();
		}
	}
}
