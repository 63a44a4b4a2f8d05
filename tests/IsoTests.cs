/*
 * Checks the isometric scene's mine cart and train by stepping the engine and watching positions,
 * PlayerPrefs, tutorial steps, notifications and printed sounds. RunUntil steps 0.02 s frames
 * until a condition holds and fails the test if it is not met in time. Step measures how far a
 * transform moves in one frame, and Heard captures the lines the audio components print to the
 * console. PlayerPrefs keys for houses, wool and vehicle levels are built from Constants, so the
 * tests seed and read the same entries the game uses.
 */
using System;
using System.IO;
using UnityEngine;
using Velvomex.Renrevel.Iso;
using Velvomex.Renrevel.Utils;
using Xunit;

public class IsoTests
{
    static void RunUntil(Func<bool> done, float seconds)
    {
        // done is checked before each step, so a condition that is already true runs no frame; at
        // most seconds / 0.02 frames run, for example 50 for 1 s.
        for (float t = 0; !done() && t < seconds; t += 0.02f) Engine.Step();
        Assert.True(done());
    }

    static string Heard(Action act)
    {
        var old = Console.Out;
        var heard = new StringWriter();
        Console.SetOut(heard);
        // Console.Out is restored in finally, so an action that throws still leaves output going
        // to the real console.
        try { act(); } finally { Console.SetOut(old); }
        return heard.ToString();
    }

    static float Step(Transform t)
    {
        var before = t.position;
        Engine.Step();
        // Distance moved in one frame; at 0.02 s a frame, 0.04 means 2 units per second.
        return Vector3.Distance(before, t.position);
    }

    /// <summary>
    /// Puts the house number into the utilization key format.
    /// </summary>
    static string Utilization(int house) => string.Format(Constants.ShearingCenterUtilization, house);

    [Fact]
    public void TheCartWaitsUntilTheHousesWork()
    {
        // With two houses and house 1 at 0 utilization the cart stays at the mine for 5 s; giving
        // house 2 a value of 30 makes it leave within 4.1 s.
        var s = World.Start(() => { PlayerPrefs.SetInt(Constants.HouseCountKey, 2); PlayerPrefs.SetFloat(Utilization(1), 0); });
        var mine = s.cart.startPoint.position;
        Engine.Run(5);
        Assert.Equal(mine, s.cart.cart.position);

        PlayerPrefs.SetFloat(Utilization(2), 30);
        RunUntil(() => s.cart.cart.position != mine, 4.1f);
    }

    [Fact]
    public void TheCartsRoundTripAndItsSpeedResetOnArrival()
    {
        var c = World.Start().cart;
        Vector3 mine = c.startPoint.position, depot = c.endPoint.position;
        RunUntil(() => c.cart.position != mine, 3.1f);
        // Fast forward moves 0.08 per frame, against the 0.04 measured on the way back, so the
        // speed is reset on arrival.
        c.FastForwardCart();
        Assert.Equal(0.08f, Step(c.cart), 3);

        // The diamonds hide when the cart reaches the depot; it stays there at least 0.96 s and
        // leaves within 0.1 s after that.
        RunUntil(() => !c.diamonds.activeSelf, 2.6f);
        Assert.Equal(depot, c.cart.position);
        Engine.Run(0.96f);
        Assert.Equal(depot, c.cart.position);
        RunUntil(() => c.cart.position != depot, 0.1f);
        Assert.Equal(0.04f, Step(c.cart), 3);
        RunUntil(() => c.diamonds.activeSelf, 5.1f);
        Assert.Equal(mine, c.cart.position);
    }

    [Fact]
    public void AResetCartWaitsAtTheMineAfreshWithoutItsOldWait()
    {
        var c = World.Start().cart;
        var mine = c.startPoint.position;
        for (int i = 0; i < 4; i++)
        {
            Engine.Run(0.9f);
            Assert.Equal(mine, c.cart.position);
            // Each Reset at 0.9 s restarts the wait at the mine, so four resets keep the cart home
            // for 3.6 s, and it still needs a fresh wait of up to 3.1 s after the last one.
            c.Reset();
        }
        RunUntil(() => c.cart.position != mine, 3.1f);
    }

    [Fact]
    public void InTheTutorialTheCartRunsFasterAndTellsTheTutorialAtTheDepot()
    {
        // With the tutorial not completed the cart does not leave by itself in 4 s; after
        // StartCart it moves 0.052 per frame and records CartComplete only once it is at the
        // depot.
        var s = World.Start(() => PlayerPrefs.SetInt(Constants.TutorialCompletedKey, 0));
        var c = s.cart;
        Engine.Run(4);
        Assert.Equal(c.startPoint.position, c.cart.position);

        c.StartCart();
        Assert.Equal(0.052f, Step(c.cart), 3);
        Assert.DoesNotContain("CartComplete", s.game.tutorialController.steps);
        RunUntil(() => c.cart.position == c.endPoint.position, 3.9f);
        Assert.Contains("CartComplete", s.game.tutorialController.steps);
    }

    [Fact]
    public void TheTrainStopsAtThePlatformToLoadItsShipmentsAndClearsThemAfter()
    {
        var s = World.Start();
        var t = s.train;
        // The wagons are trainPartsDict entries 1 to 3; the wheel is the first TrainWheelAnimation
        // under wagon 1.
        var wagons = Array.ConvertAll(new[] { 1, 2, 3 }, id => t.trainPartsDict[id].GetComponent<TrainJoints>());
        var wheel = wagons[0].gameObject.GetComponentsInChildren<TrainWheelAnimation>()[0].transform;
        var sounds = Heard(() => RunUntil(() => wagons[0].shipments[0].activeSelf, 45));
        // The regex needs the loop, horn, brakes and loop-stop lines in that order, with (.|\n)*
        // spanning any lines printed between them.
        Assert.Matches("play TrainLoop(.|\n)*play TrainHorn(.|\n)*play TrainBrakes(.|\n)*stop TrainLoop", sounds);
        var stop = t.engine.transform.position;
        // The stop lies between the z of waypoints 0 and 1, the wheel has turned from rest, and
        // only wagon 1's first shipment is shown so far.
        Assert.InRange(stop.z, t.waypoints[0].position.z, t.waypoints[1].position.z);
        Assert.NotEqual(Quaternion.identity, wheel.localRotation);
        Assert.False(wagons[0].shipments[1].activeSelf);

        // 3.2 s later the train has not moved and the first two wagons (wagons[..2]) are fully
        // loaded.
        Engine.Run(3.2f);
        Assert.Equal(stop, t.engine.transform.position);
        Assert.All(wagons[..2], w => Assert.All(w.shipments, x => Assert.True(x.activeSelf)));

        // After the train leaves, every shipment is cleared and the private trainSource volume is
        // 0; a new train arrives within 30 s.
        RunUntil(() => !t.isTrainInScene, 60);
        Assert.All(wagons, w => Assert.All(w.shipments, x => Assert.False(x.activeSelf)));
        Assert.Equal(0, World.Private<AudioSource>(SoundController.Instance, "trainSource").volume);
        RunUntil(() => t.isTrainInScene, 30);
    }

    [Fact]
    public void EachTrainCarStandsAtTheHingeOfThePartBeforeIt()
    {
        var t = World.Start().train;
        RunUntil(() => t.isTrainInScene, 30);
        // Part 0 has no part before it, so the check starts at 1 and compares each part with the
        // previous part's hingedJoined position.
        for (int i = 1; i < t.trainPartsDict.Count; i++)
            Assert.Equal(t.trainPartsDict[i - 1].GetComponent<TrainJoints>().hingedJoined.transform.position, t.trainPartsDict[i].transform.position);
    }

    [Fact]
    public void VansQueuedBehindTheTrainBringTheirRewardAndNews()
    {
        var s = World.Start();
        var t = s.train;
        var notices = s.game.notificationController.notifications;
        RunUntil(() => t.isTrainInScene, 30);
        // Golden wool starts at 200 here; the van stays at the start point until the train has
        // left, adds its 50 within 45 s (250) while between waypoints 8 and 9, and the notice with
        // news id 7 comes after that.
        t.AddDeliveryVehicle(RewardType.GoldenWool, 50);
        t.AddNewsVehicle(7);

        RunUntil(() => !t.isTrainInScene, 70);
        Assert.Equal(t.trainStartPoint.position, t.deliveryVan.transform.position);
        Assert.Equal(200, PlayerPrefs.GetFloat(Constants.GoldenWool));
        RunUntil(() => PlayerPrefs.GetFloat(Constants.GoldenWool) != 200, 45);
        Assert.Equal(250, PlayerPrefs.GetFloat(Constants.GoldenWool));
        Assert.InRange(t.deliveryVan.transform.position.z, t.waypoints[8].position.z, t.waypoints[9].position.z);
        Assert.Empty(notices);

        RunUntil(() => notices.Count > 0, 60);
        Assert.Equal((NotificationType.NewsNotification, 7), (notices[0].notificationType, notices[0].id));
    }

    [Fact]
    public void AResetDropsTheQueuedVanWithItsRewardAndTheOldTrainWait()
    {
        var t = World.Start().train;
        RunUntil(() => t.isTrainInScene, 30);
        t.AddDeliveryVehicle(RewardType.GoldenWool, 50);
        // The first queued 50 is never paid; only the 30 queued after the second Reset arrives,
        // giving 200 + 30 = 230.
        t.Reset();
        Engine.Run(1);
        t.Reset();
        t.AddDeliveryVehicle(RewardType.GoldenWool, 30);
        RunUntil(() => PlayerPrefs.GetFloat(Constants.GoldenWool) != 200, 45);
        Assert.Equal(230, PlayerPrefs.GetFloat(Constants.GoldenWool));

        // After the next train visit ends, no train comes back for at least 14.9 s.
        RunUntil(() => t.isTrainInScene, 31);
        RunUntil(() => !t.isTrainInScene, 70);
        Engine.Run(14.9f);
        Assert.False(t.isTrainInScene);
    }

    [Fact]
    public void AnUpgradeIsAppliedAtOnceOrDeferredWhileTheTrainIsOutUntilItStops()
    {
        var s = World.Start();
        var t = s.train;
        // While the train is out of the scene, the upgrade replaces part 1 at once with the level
        // 2 wagon.
        s.depot.UpgradeVehicle(1);
        Assert.Equal("Wagon_Level2(Clone)", t.trainPartsDict[1].name);

        RunUntil(() => t.isTrainInScene, 30);
        var part = t.trainPartsDict[2];
        // While the train is in the scene, the same part object stays for 1 s; one Step after the
        // train leaves, the old part is destroyed, part 2 is the level 3 wagon, and level 3 is
        // saved under VehicleLevel.
        s.depot.UpgradeVehicle(2);
        Engine.Run(1);
        Assert.Same(part, t.trainPartsDict[2]);
        Assert.True(part);

        RunUntil(() => !t.isTrainInScene, 70);
        Engine.Step();
        Assert.False(part);
        Assert.Equal("Wagon_Level3(Clone)", t.trainPartsDict[2].name);
        Assert.Equal(3, PlayerPrefs.GetInt(string.Format(Constants.VehicleLevel, 2)));
    }

    [Fact]
    public void TappingTheTrainSoundsItsHorn()
    {
        var tap = World.Start().train.engine.GetComponent<GenericIsoEventHandler>();
        // Pressing the engine's GenericIsoEventHandler makes the horn sound, which shows up as a
        // printed play line.
        Assert.Contains("[audio] play TrainHorn", Heard(() => tap.OnPress(tap.transform.position)));
    }
}
