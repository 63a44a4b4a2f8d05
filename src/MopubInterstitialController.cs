/*
 * Wraps the MoPub interstitial plugin for one phone ad unit and keeps a loaded flag per ad unit. A
 * lazily created single instance subscribes to the plugin's events in its constructor, and
 * Initialize loads the plugin once per process before requesting an ad. Loaded events mark the
 * unit available and failures retry after five seconds. Dismissals or expiries clear the flag,
 * request the next ad and hand control back to the game's InterstitialController.
 */
using System.Collections;
using System.Collections.Generic;
using Velvomex.Renrevel.Analytic;
using Velvomex.Renrevel.Game;
using Velvomex.Renrevel.Utils;
using UnityEngine;

public class MopubInterstitialController
{
    static MopubInterstitialController _instance = null;

    private Dictionary<string, bool> adAvailableDict;
    /// <summary>
    /// Static, so plugins load and the availability dictionary is created only on the first
    /// Initialize; later calls only request a new ad.
    /// </summary>
    private static bool isMopubInitialized = false;

    public MopubInterstitialController()
    {
        RegisterEventHandelers();
    }

    /// <summary>
    /// The first access creates the instance, which also subscribes the event handlers.
    /// </summary>
    public static MopubInterstitialController Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new MopubInterstitialController();
            }
            return _instance;
        }
    }

    private void RegisterEventHandelers()
    {
        MoPubManager.onInterstitialLoadedEvent += onInterstitialLoadedEvent;
        MoPubManager.onInterstitialFailedEvent += onInterstitialFailedEvent;
        MoPubManager.onInterstitialShownEvent += onInterstitialShownEvent;
        MoPubManager.onInterstitialClickedEvent += onInterstitialClickedEvent;
        MoPubManager.onInterstitialDismissedEvent += onInterstitialDismissedEvent;
        MoPubManager.onInterstitialExpiredEvent += onInterstitialExpiredEvent;
    }

    private void UnregisterEventHandelers()
    {
        MoPubManager.onInterstitialLoadedEvent -= onInterstitialLoadedEvent;
        MoPubManager.onInterstitialFailedEvent -= onInterstitialFailedEvent;
        MoPubManager.onInterstitialShownEvent -= onInterstitialShownEvent;
        MoPubManager.onInterstitialClickedEvent -= onInterstitialClickedEvent;
        MoPubManager.onInterstitialDismissedEvent -= onInterstitialDismissedEvent;
        MoPubManager.onInterstitialExpiredEvent -= onInterstitialExpiredEvent;
    }
    
    public void Initialize()
    {
        if (!isMopubInitialized)
        {
            isMopubInitialized = true;
            adAvailableDict = new Dictionary<string, bool>();
            MoPub.loadInterstitialPluginsForAdUnits(new string[] { Configs.MopubAdUnitIDPhone });
            adAvailableDict[Configs.MopubAdUnitIDPhone] = false;
        }

        RequestInterstitialAd();
    }
    
    public bool IsInterstitialAdAvailable()
    {
        // True only after a loaded event for the phone ad unit and before its dismissal or expiry.
        if (Utility.GetValue(adAvailableDict, Configs.MopubAdUnitIDPhone))
        {
            return true;
        }

        return false;
    }

    //Method  to request Mopub Interstitial Ad
    public void RequestInterstitialAd()
    {
        MoPub.requestInterstitialAd(Configs.MopubAdUnitIDPhone, string.Empty);
        AnalyticsController.SendRewardedInterstitialAdHealthAnalytics("Requested");
    }

    //Method  to show Mopub Interstitial Ad
    public bool ShowInterstitialAd()
    {
        // Returns true when the show call was made, not when the ad has appeared;
        // InterstitialController stores this as its showing flag.
        if (IsInterstitialAdAvailable())
        {
            MoPub.showInterstitialAd(Configs.MopubAdUnitIDPhone);
            return true;
        }

        return false;
    }
    #region Event-Handels
    //Ad Loaded Event Handler
    private void onInterstitialLoadedEvent(string adUnitId)
    {
        // Keyed by the ad unit the plugin reports, which for this class is the phone ad unit.
        adAvailableDict[adUnitId] = true;
        Debug.Log("onInterstitialLoadedEvent: " + adUnitId);

        AnalyticsController.SendRewardedInterstitialAdHealthAnalytics("Loaded");
    }

    //Ad Failed Event Handler
    private void onInterstitialFailedEvent(string errorMsg)
    {
        Debug.Log("onInterstitialFailedEvent: " + errorMsg);
        // This class is not a MonoBehaviour, so the retry coroutine runs on the game's coroutine
        // runner; the failure message carries no ad unit, so the flag is left unchanged.
        GameController.SharedInstance.isoController.isoRef.coroutineRunner.StartCoroutine(RequestAdOnFailedCoroutine());

        AnalyticsController.SendRewardedInterstitialAdHealthAnalytics("Failed To Load");
    }

    //Ad Shown Event Handler
    private void onInterstitialShownEvent(string adUnitId)
    {

    }

    //Ad Clicked Event Handler
    private void onInterstitialClickedEvent(string adUnitId)
    {

    }

    //Ad Dismissed Event Handler
    private void onInterstitialDismissedEvent(string adUnitId)
    {
        // Clears the flag before requesting, so the dismissed ad is not offered again, then tells
        // InterstitialController so it can grant a reward.
        adAvailableDict[adUnitId] = false;

        // Request a new interstitial AD
        RequestInterstitialAd();

        GameController.SharedInstance.interstitialController.OnAdCompleted();
    }

    //Ad Expired Event Handler
    private void onInterstitialExpiredEvent(string adUnitId)
    {
        // Same reload as a dismissal, but OnAdExpired only clears the showing flags and grants
        // nothing.
        adAvailableDict[adUnitId] = false;

        RequestInterstitialAd();

        GameController.SharedInstance.interstitialController.OnAdExpired();
    } 
    #endregion

    //Coroutine to request new interstitial ad of failed with adunitid load failure
    public IEnumerator RequestAdOnFailedCoroutine()
    {
        // Waits five seconds before retrying, so a failure does not trigger an immediate new
        // request.
        yield return new WaitForSeconds(5);
        RequestInterstitialAd();
    }
}
