// Stand-in for the MoPub SDK's MoPubManager: the interstitial events, raised by the MoPub stand-in.
using System;

public class MoPubManager
{
    public static event Action<string> onInterstitialLoadedEvent;
    /// <summary>Passes the error message.</summary>
    public static event Action<string> onInterstitialFailedEvent;
    public static event Action<string> onInterstitialShownEvent;
    /// <summary>
    /// This stub has no method that raises the clicked event; the MoPub SDK raises it when an
    /// interstitial is tapped.
    /// </summary>
    public static event Action<string> onInterstitialClickedEvent;
    public static event Action<string> onInterstitialDismissedEvent;
    public static event Action<string> onInterstitialExpiredEvent;

    internal static void InterstitialLoaded(string adUnitId) { if (onInterstitialLoadedEvent != null) onInterstitialLoadedEvent(adUnitId); }
    internal static void InterstitialFailed(string errorMsg) { if (onInterstitialFailedEvent != null) onInterstitialFailedEvent(errorMsg); }
    internal static void InterstitialShown(string adUnitId) { if (onInterstitialShownEvent != null) onInterstitialShownEvent(adUnitId); }
    internal static void InterstitialDismissed(string adUnitId) { if (onInterstitialDismissedEvent != null) onInterstitialDismissedEvent(adUnitId); }
    internal static void InterstitialExpired(string adUnitId) { if (onInterstitialExpiredEvent != null) onInterstitialExpiredEvent(adUnitId); }
}
