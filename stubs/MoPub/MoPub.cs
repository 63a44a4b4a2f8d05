// Stand-in for the MoPub ad SDK (MoPub, MoPubManager): a simulated ad network on the engine loop.
// A request answers LoadDelay simulated seconds later, never inside the call: loaded when the unit's
// plugin was loaded and the device is online, failed otherwise. A shown ad is consumed, reports shown
// on the next frame and is dismissed DismissDelay seconds later; a loaded ad left unshown for
// AdLifetime seconds expires.
using System;
using System.Collections.Generic;
using UnityEngine;

public class MoPub
{
    public static float LoadDelay = 1f;
    public static float DismissDelay = 5f;
    public static float AdLifetime = 3600f;

    class Pending { public float at; public Action action; }

    static float clock;
    static List<Pending> pending = new List<Pending>();
    static HashSet<string> plugins = new HashSet<string>();
    /// <summary>Loaded ads by unit, each with its pending expiry.</summary>
    static Dictionary<string, Pending> loadedAds = new Dictionary<string, Pending>();

    static MoPub()
    {
        Engine.OnFrame += Update;
        Engine.OnReset += () => { clock = 0; pending.Clear(); plugins.Clear(); loadedAds.Clear(); };
    }

    static Pending After(float seconds, Action action)
    {
        Pending p = new Pending { at = clock + seconds, action = action };
        pending.Add(p);
        return p;
    }

    static void Update()
    {
        clock += Time.deltaTime;
        foreach (Pending p in pending.ToArray())
        {
            if (p.at <= clock && pending.Remove(p)) p.action();
        }
    }

    static void Log(string text)
    {
        Console.WriteLine("[MoPub] " + text);
    }

    public static void loadInterstitialPluginsForAdUnits(string[] adUnitIds)
    {
        foreach (string id in adUnitIds) plugins.Add(id);
        Log("interstitial plugins loaded: " + string.Join(", ", adUnitIds));
    }

    public static void requestInterstitialAd(string adUnitId, string keywords = "")
    {
        Log("ad requested: " + adUnitId);
        After(LoadDelay, () =>
        {
            string error = !plugins.Contains(adUnitId) ? "no plugin loaded for ad unit " + adUnitId
                : Application.internetReachability == NetworkReachability.NotReachable ? "no network" : null;
            if (error != null)
            {
                Log("ad failed: " + error);
                MoPubManager.InterstitialFailed(error);
                return;
            }
            if (loadedAds.ContainsKey(adUnitId)) pending.Remove(loadedAds[adUnitId]);
            loadedAds[adUnitId] = After(AdLifetime, () =>
            {
                loadedAds.Remove(adUnitId);
                Log("ad expired: " + adUnitId);
                MoPubManager.InterstitialExpired(adUnitId);
            });
            Log("ad loaded: " + adUnitId);
            MoPubManager.InterstitialLoaded(adUnitId);
        });
    }

    public static void showInterstitialAd(string adUnitId)
    {
        Pending expiry;
        if (!loadedAds.TryGetValue(adUnitId, out expiry))
        {
            Log("no ad loaded to show: " + adUnitId);
            return;
        }
        loadedAds.Remove(adUnitId);
        pending.Remove(expiry);
        After(0, () => { Log("ad shown: " + adUnitId); MoPubManager.InterstitialShown(adUnitId); });
        After(DismissDelay, () => { Log("ad dismissed: " + adUnitId); MoPubManager.InterstitialDismissed(adUnitId); });
    }
}
