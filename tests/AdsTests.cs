/*
 * Drives the interstitial ad flow frame by frame with Engine.Run, then checks what the HUD shows,
 * how many ads are shown and which reward values are raised. Start boots the scene through
 * World.Start and only then subscribes the two counters, so events raised during startup are not
 * recorded. Timings are simulated seconds: on a fresh save the icon appears at about 60 s, with
 * the activation flag saved it is up within 2 s, and forced ads come at about 120 s.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Velvomex.Renrevel.Events;
using Velvomex.Renrevel.Utils;
using Xunit;

public class AdsTests
{
    /// <summary>
    /// Each InterstitialReward value in the order raised; the first test expects [2] after the ad
    /// and [2, 1] once the doubled period ends.
    /// </summary>
    readonly List<int> rewards = new List<int>();
    /// <summary>
    /// Counts interstitial-shown events; the id argument is ignored.
    /// </summary>
    int shown;

    /// <summary>
    /// The save action is handed to World.Start, and the tests use it to seed PlayerPrefs,
    /// reachability or Configs for startup.
    /// </summary>
    Scene Start(Action save = null)
    {
        var scene = World.Start(save);
        EventManager.InterstitialReward += rewards.Add;
        MoPubManager.onInterstitialShownEvent += id => shown++;
        return scene;
    }

    /// <summary>
    /// With this flag saved, the icon is up within 2 s of start rather than about 60 s, which the
    /// later tests rely on.
    /// </summary>
    static void Activated() => PlayerPrefs.SetInt("isRewardedAdsActivated", 1);

    [Fact]
    public void TheRewardedAdDoublesForItsDurationAndTheIconComesBackAfterTheCooldown()
    {
        var hud = Start().hud;
        // On a fresh save the icon is still hidden at 58 s and shown by 61 s, and showing it saves
        // the activation flag as 1.
        Engine.Run(58);
        Assert.False(hud.interstitialAdIcon.activeSelf);
        Engine.Run(3);
        Assert.True(hud.interstitialAdIcon.activeSelf && hud.interstitialTutorial.activeSelf);
        Assert.Equal("x2", hud.interstitialMultiplierText.text);
        Assert.Equal(1, PlayerPrefs.GetInt("isRewardedAdsActivated"));

        hud.OnInterstitialAdIconClicked();
        // DismissDelay is how long the simulated ad stays up; the extra 0.1 s lets it close, so
        // its reward has been raised.
        Engine.Run(MoPub.DismissDelay + 0.1f);
        Assert.Equal(1, shown);
        Assert.Equal(new[] { 2 }, rewards);
        // The doubled period counts down from about 30 s: 29 more seconds raise nothing, the next
        // second raises 1 and hides the icon, and within 5 s more the icon is back, clickable and
        // without the tutorial.
        Assert.Equal("0:29", hud.interstitialTimerText.text);
        Assert.False(hud.interstitialAdButton.interactable);
        Engine.Run(29);
        Assert.Equal(new[] { 2 }, rewards);
        Engine.Run(1);
        Assert.Equal(new[] { 2, 1 }, rewards);
        Assert.False(hud.interstitialAdIcon.activeSelf);
        Engine.Run(5);
        Assert.True(hud.interstitialAdIcon.activeSelf && hud.interstitialAdButton.interactable);
        Assert.False(hud.interstitialTutorial.activeSelf);
    }

    [Fact]
    public void WithNoNetworkTheIconOpensTheInternetWarningAndShowsNoAd()
    {
        var scene = Start(Activated);
        Engine.Run(2);
        Assert.True(scene.hud.interstitialAdIcon.activeSelf);
        // Reachability is a static on Application, so it stays off for the rest of the test; the
        // click then opens the internet warning as the only view and shows no ad.
        Application.internetReachability = NetworkReachability.NotReachable;
        scene.hud.OnInterstitialAdIconClicked();
        Engine.Run(MoPub.DismissDelay + 1);
        Assert.Equal("InternetWarningView(Clone)", Assert.Single(scene.views.openViews).name);
        Assert.Equal(0, shown);
        Assert.Empty(rewards);
    }

    [Fact]
    public void AForcedAdShowsAfterTheIntervalUntilSpendingPassesTheLimit()
    {
        var hud = Start(Activated).hud;
        // Forced ad at about 120 s: none at 119 s and one by 121 s, with the icon hidden while it
        // plays and no reward raised for it.
        Engine.Run(119);
        Assert.Equal(0, shown);
        Engine.Run(2);
        Assert.Equal(1, shown);
        Assert.False(hud.interstitialAdIcon.activeSelf);
        Engine.Run(MoPub.DismissDelay + 2);
        Assert.Empty(rewards);
        Assert.True(hud.interstitialAdIcon.activeSelf);

        // A nonzero saved spending stops forced ads: another 120 s pass and the count is still 1.
        PlayerPrefs.SetInt("AmountPaidKey", 1);
        Engine.Run(120);
        Assert.Equal(1, shown);
    }

    [Fact]
    public void AFailedLoadIsRequestedAgainAfterFiveSeconds()
    {
        // The network is off during startup, so the first load fails; it comes back at 2 s, and
        // the icon is still hidden at 6 s but up by 9 s.
        var hud = Start(() => { Activated(); Application.internetReachability = NetworkReachability.NotReachable; }).hud;
        Engine.Run(2);
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Engine.Run(4);
        Assert.False(hud.interstitialAdIcon.activeSelf);
        Engine.Run(3);
        Assert.True(hud.interstitialAdIcon.activeSelf);
    }

    [Fact]
    public void AnExpiredAdIsRequestedAgainAndGrantsNothing()
    {
        var hud = Start(Activated).hud;
        // The lifetime is cut to 3 s, so the ad loaded at startup is stale by 4.5 s; the click
        // hides the icon, a new load brings it back within 1.5 s, and nothing is shown or granted.
        MoPub.AdLifetime = 3;
        Engine.Run(4.5f);
        hud.OnInterstitialAdIconClicked();
        Assert.False(hud.interstitialAdIcon.activeSelf);
        Engine.Run(1.5f);
        Assert.True(hud.interstitialAdIcon.activeSelf);
        Assert.Equal(0, shown);
        Assert.Empty(rewards);
    }

    [Fact]
    public void ARunningStarterPackHoldsTheRewardedAdUntilItEnds()
    {
        // The starter pack is saved as running during startup, with Configs.IsFIAEnabled turned
        // off; the icon stays hidden past 61 s.
        var hud = Start(() => { PlayerPrefs.SetInt("IsStarterPackRunning", 1); Configs.IsFIAEnabled = false; }).hud;
        Engine.Run(61);
        Assert.False(hud.interstitialAdIcon.activeSelf);
        PlayerPrefs.SetInt("IsStarterPackRunning", 0);
        // After the flag is cleared and the uninitialize event is raised, the icon is still hidden
        // 59 s later and shown within 2 s more.
        EventManager.DoTriggerStarterPack(StarterPackEvent.StarterPackUnInitialize);
        Engine.Run(59);
        Assert.False(hud.interstitialAdIcon.activeSelf);
        Engine.Run(2);
        Assert.True(hud.interstitialAdIcon.activeSelf);
    }
}
