/*
 * Schedules two kinds of interstitial ads from remote config values and the player's persisted
 * spending and session count. Forced ads repeat on a minute-based timer for players at or below a
 * spending limit. Rewarded ads become eligible only after an activation delay and once the starter
 * pack has ended, and are offered through a HUD icon. Availability is polled once per second until
 * the ad network reports a loaded ad, and the shared showing flags keep a second ad from opening
 * while one is up. Completion callbacks from MopubInterstitialController start the reward
 * countdown and a cooldown before the icon may return.
 */
using UnityEngine;
using System.Collections;
using Velvomex.Renrevel.Game;
using Velvomex.Renrevel.Database;
using Velvomex.Renrevel.Utils;
using Velvomex.Renrevel.Events;
using Velvomex.Renrevel.Analytic;
using Velvomex.Renrevel.Views;

public class InterstitialController : MonoBehaviour
{
    /// <summary>
    /// Seconds the reward multiplier stays active after a rewarded ad, counted down one second per
    /// step in ShowRewardedAdAgainAfterWatchedCoroutine.
    /// </summary>
    private int multiplierDuration = 30;
    /// <summary>
    /// Minutes before rewarded ads are first activated; ActivateRewardedAdCoroutine multiplies this
    /// by 60.
    /// </summary>
    private int rewardedAdActivatedTime = 1;
    private int rewardedAdSpendingLimit = 100000;
    private int rewardedAdSessionCount = 0;
    /// <summary>
    /// Cooldown in seconds, not minutes, between the end of a reward countdown and the icon being
    /// offered again.
    /// </summary>
    private int rewardedAdFrequency = 5;
    private int rewardedAdMultiplier = 2;
    private bool isRewardedAdsEnabled = false;

    /// <summary>
    /// Minutes between forced ad attempts; with the default of 2 the coroutine waits 120 seconds.
    /// </summary>
    private int forcedAdFrequency = 2;
    /// <summary>
    /// Players whose persisted spending is above this get no forced ads; with the default of 0 only
    /// players who have paid nothing qualify.
    /// </summary>
    private int forcedAdSpendingLimit = 0;
    private int forcedAdSessionCount = 0;
    private bool isForcedAdsEnabled = false;

    private int userSpendings = 0;
    private int userSessions = 0;

    /// <summary>
    /// Set from the result of ShowInterstitialAd and cleared in OnAdCompleted or OnAdExpired;
    /// together with isForcedAdShowing it blocks a second ad while one is open.
    /// </summary>
    private bool isRewardedAdShowing = false;
    private bool isForcedAdShowing = false;

    /// <summary>
    /// True while the rewarded multiplier countdown runs, so a forced ad leaves the HUD
    /// notification in place during the reward.
    /// </summary>
    private bool isAdRewardRunning = false;
    /// <summary>
    /// Handle of the availability poll; Unity requires stopping it through the same coroutine
    /// runner that started it.
    /// </summary>
    private Coroutine adAvailableCoroutine = null;

    //Starter Pack
    private bool isActiveUser = false;
    private bool isStarterPackRunning = false;
    private bool isRewardedAdsActivated = false;
    /// <summary>
    /// Cleared while a rewarded ad is open and during its reward and cooldown, so the availability
    /// poll does not bring the icon back early.
    /// </summary>
    private bool canShowIconOnHud = true;

    public void LoadData()
    {
        // In tutorial mode nothing is read or scheduled, so neither kind of ad is started by this
        // call.
        if (GameController.SharedInstance.IsTutorialMode)
        {
            return;
        }

        isRewardedAdsEnabled = Configs.IsRIAEnabled;

        isActiveUser = DatabaseManager.GetBool("ActivatedUser", false);
        isStarterPackRunning = DatabaseManager.GetBool("IsStarterPackRunning", false);

        userSpendings = DatabaseManager.GetInt("AmountPaidKey", 0);
        userSessions = DatabaseManager.GetInt("SessionNumber", 0);
                
        if (isRewardedAdsEnabled)
        {
            multiplierDuration = Configs.RIARewardDuration;
            rewardedAdActivatedTime = Configs.RIAActivatedTime;
            rewardedAdSessionCount = Configs.RIASessionCount;
            rewardedAdSpendingLimit = Configs.RIASpendingLimit;
            rewardedAdFrequency = Configs.RIAFrequency;
            rewardedAdMultiplier = Configs.RIARewardMultiplier;

            // Rewarded ads need an activated user with no starter pack running; otherwise the
            // controller waits for the starter pack event and starts activation from there.
            if (isActiveUser && !isStarterPackRunning)
            {
                // The activation flag is persisted, so the delay runs only until it first
                // completes; later loads check availability right away.
                isRewardedAdsActivated = DatabaseManager.GetBool("isRewardedAdsActivated", false);
                
                if (isRewardedAdsActivated)
                {
                    CheckRewardedInterstitialAds();
                }
                else
                {
                    // Coroutines run on the shared coroutine runner rather than on this component.
                    GameController.SharedInstance.isoController.isoRef.coroutineRunner.StartCoroutine(ActivateRewardedAdCoroutine());
                }
            }
            else
            {
                EventManager.triggerStarterPack += StarterPackStateChanged;
            }
        }

        isForcedAdsEnabled = Configs.IsFIAEnabled;

        if (isForcedAdsEnabled)
        {
            forcedAdFrequency = Configs.FIAFrequency;
            forcedAdSpendingLimit = Configs.FIASpendingLimit;
            forcedAdSessionCount = Configs.FIASessionCount;

            CheckForcedInterstitialAds();
        }
    }

    //Check if forced ads satisfy all required conditions
    private void CheckForcedInterstitialAds()
    {
        // Session count is checked only here; the coroutine re-reads spending, so a purchase
        // during play ends the forced-ad loop at its next tick.
        if (userSpendings <= forcedAdSpendingLimit && userSessions >= forcedAdSessionCount)
        {
            GameController.SharedInstance.isoController.isoRef.coroutineRunner.StartCoroutine(ForcedInterstitialAdsCoroutine());
        }
    }

    //Forced ads coroutine
    public IEnumerator ForcedInterstitialAdsCoroutine()
    {
        yield return new WaitForSeconds(forcedAdFrequency * 60);
        userSpendings = DatabaseManager.GetInt("AmountPaidKey", 0);

        if (userSpendings <= forcedAdSpendingLimit)
        {
            if (!IsAdAlreadyShowing())
            {
                bool isShowingFiAd = MopubInterstitialController.Instance.ShowInterstitialAd();

                isForcedAdShowing = isShowingFiAd;
                
                // The rewarded icon is hidden whether or not the forced ad actually opened, unless
                // a reward countdown is running.
                if(!isAdRewardRunning)
                {
                    HideRewardedAdIconFromHud();
                }

                if (isForcedAdShowing)
                {
                    AnalyticsController.SendAdjustInterstitialAdImpressionEvent();
                    AnalyticsController.SendForcedInterstitialAdImpressionAnalytics(GameController.SharedInstance.levelProgressionController.WoolLevel);
                }
            }

            // Rescheduling through the eligibility check makes this a repeating loop, one attempt
            // every forcedAdFrequency minutes, even when an ad was already open.
            CheckForcedInterstitialAds();
        }
    }

    //Check if Ads are available to show
    public void CheckRewardedInterstitialAds()
    {
        // Spending is re-read on every check; when any condition fails, nothing on the HUD
        // changes.
        userSpendings = DatabaseManager.GetInt("AmountPaidKey", 0);

        if (isRewardedAdsEnabled && userSpendings <= rewardedAdSpendingLimit && userSessions >= rewardedAdSessionCount && isActiveUser && !isStarterPackRunning && isRewardedAdsActivated)
        {
            // A loaded ad shows the icon at once and ends any poll; otherwise the icon is hidden
            // and polling resumes.
            if (MopubInterstitialController.Instance.IsInterstitialAdAvailable())
            {
                StopAdAvailableCoroutine();
                ShowRewardedAdIconOnHud();
            }
            else
            {
                HideRewardedAdIconFromHud();
                StartAdAvailableCoroutine();
            }
        }
    }

    private IEnumerator ActivateRewardedAdCoroutine()
    {
        // For example, an RIAActivatedTime of 1 gives a 60 second delay before activation is
        // stored and availability is checked.
        yield return new WaitForSeconds(rewardedAdActivatedTime * 60);

        isRewardedAdsActivated = true;
        DatabaseManager.SetBool("isRewardedAdsActivated", isRewardedAdsActivated);

        CheckRewardedInterstitialAds();
    }

    private void StartAdAvailableCoroutine()
    {
        // Stops any earlier poll first, so that one poll runs at a time.
        StopAdAvailableCoroutine();
        adAvailableCoroutine = GameController.SharedInstance.isoController.isoRef.coroutineRunner.StartCoroutine(CheckAdAvailableCoroutine());
    }

    private void StopAdAvailableCoroutine()
    {
        if (adAvailableCoroutine != null)
        {
            GameController.SharedInstance.isoController.isoRef.coroutineRunner.StopCoroutine(adAvailableCoroutine);
        }
    }

    private IEnumerator CheckAdAvailableCoroutine()
    {
        while (!MopubInterstitialController.Instance.IsInterstitialAdAvailable())
        {
            yield return new WaitForSeconds(1);
        }

        // When the icon is blocked by a shown ad or a cooldown, the poll ends without showing it;
        // the cooldown's end calls CheckRewardedInterstitialAds itself.
        if (canShowIconOnHud)
            CheckRewardedInterstitialAds();
    }

    public bool ShowRewardedInterstitialAd()
    {
        GameController.SharedInstance.viewController.hudPanelViewController.DisableInterstitialTutorial();

        bool isShowingRiAd = false;
        if (!IsAdAlreadyShowing())
        {
            AnalyticsController.SendRewardedInterstitialAdEngangmentAnalytics(GameController.SharedInstance.levelProgressionController.WoolLevel);

            // With no network the player gets a warning view and isShowingRiAd stays false, so the
            // else branch below rechecks availability.
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                GameController.SharedInstance.viewController.CreateView(ViewController.GetViewModel(View.InternetWarningView, ViewTransition.BounceView, null));
            }
            else
            {
                isShowingRiAd = MopubInterstitialController.Instance.ShowInterstitialAd();
            }

            isRewardedAdShowing = isShowingRiAd;

            if (isShowingRiAd)
            {
                // Blocks the icon until ShowRewardedAdAgainAfterWatchedCoroutine finishes its
                // cooldown.
                canShowIconOnHud = false;
                AnalyticsController.SendRewardedInterstitialAdViewedAnalytics();
            }
            else
            {
                CheckRewardedInterstitialAds();
            }
        }

        return isShowingRiAd;
    }

    private IEnumerator ShowRewardedAdAgainAfterWatchedCoroutine()
    {
        GameController.SharedInstance.viewController.hudPanelViewController.StartInterstitialTimer();

        int localMultiplierDuration = 0;

        // With multiplierDuration 30, the HUD first shows 29 and reaches 0 on the 30th update,
        // with a one second wait after each update.
        double totalDuration = multiplierDuration;

        while (localMultiplierDuration < totalDuration)
        {
            localMultiplierDuration++;
            GameController.SharedInstance.viewController.hudPanelViewController.UpdateInterstitialTimer(totalDuration - localMultiplierDuration);
            yield return new WaitForSeconds(1);
        }

        isAdRewardRunning = false;

        HideRewardedAdIconFromHud();
        // Sends the reward event with 1 in place of rewardedAdMultiplier once the countdown ends.
        EventManager.DoInterstitialReward(1);

        int localRewardedAdFrequency = 0;

        // Cooldown of rewardedAdFrequency seconds, one per step, before the icon may reappear.
        while (localRewardedAdFrequency < rewardedAdFrequency)
        {
            localRewardedAdFrequency++;
            yield return new WaitForSeconds(1);
        }

        canShowIconOnHud = true;

        CheckRewardedInterstitialAds();
    }

    /// <summary>
    /// Called by MopubInterstitialController when an ad is dismissed; the showing flags decide
    /// whether it was a rewarded or a forced ad.
    /// </summary>
    public void OnAdCompleted()
    {
        if (isRewardedAdShowing)
        {
            AnalyticsController.SendAdjustInterstitialAdImpressionEvent();

            GameController.SharedInstance.isoController.isoRef.coroutineRunner.StartCoroutine(ShowRewardedAdAgainAfterWatchedCoroutine());

            EventManager.DoInterstitialReward(rewardedAdMultiplier);

            isAdRewardRunning = true;
        }

        if (isForcedAdShowing)
        {
            // After a forced ad the poll restarts, so the rewarded icon hidden by the forced ad
            // can return once a new ad loads.
            StartAdAvailableCoroutine();
        }

        isRewardedAdShowing = false;
        isForcedAdShowing = false;
    }

    /// <summary>
    /// Expiry only clears the flags: no reward is given and no poll starts.
    /// </summary>
    public void OnAdExpired()
    {
        isRewardedAdShowing = false;
        isForcedAdShowing = false;
    }

    private void ShowRewardedAdIconOnHud()
    {
        // The flag defaults to true, so the tutorial appears with the first icon ever shown, and
        // the flag is then stored as false.
        if (DatabaseManager.GetBool("isRewardedFirstTime", true))
        {
            GameController.SharedInstance.viewController.hudPanelViewController.EnableInterstitialTutorial();
            DatabaseManager.SetBool("isRewardedFirstTime", false);
        }

        // Sent each time the icon is shown, including repeats that come from polling.
        AnalyticsController.SendRewardedInterstitialAdImpressionAnalytics(GameController.SharedInstance.levelProgressionController.WoolLevel);

        GameController.SharedInstance.viewController.hudPanelViewController.ShowInterstitialAdNotification(rewardedAdMultiplier, multiplierDuration);
    }

    private void HideRewardedAdIconFromHud()
    {
        GameController.SharedInstance.viewController.hudPanelViewController.HideInterstitialAdNotification();
    }

    private bool IsAdAlreadyShowing()
    {
        return isRewardedAdShowing || isForcedAdShowing;
    }

    /// <summary>
    /// Subscribed in LoadData only when rewarded ads could not start; on uninitialize it reloads
    /// the flags, starts the activation delay and unsubscribes so it runs once.
    /// </summary>
    public void StarterPackStateChanged(StarterPackEvent status)
    {
        if (status == StarterPackEvent.StarterPackUnInitialize)
        {
            isActiveUser = DatabaseManager.GetBool("ActivatedUser", false);
            isStarterPackRunning = DatabaseManager.GetBool("IsStarterPackRunning", false);

            GameController.SharedInstance.isoController.isoRef.coroutineRunner.StartCoroutine(ActivateRewardedAdCoroutine());

            EventManager.triggerStarterPack -= StarterPackStateChanged;
        }
    }
}
