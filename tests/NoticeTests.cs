/*
 * Checks which notices mission completions raise and what closing one of them does. Every test
 * starts a fresh scene with World.Start, raises mission completions by id through Mission, and
 * reads the notice types back in queue order through Notices. The Theory closes a notice with its
 * close button or with Escape. It then checks that the linked screen is open, and that neither a
 * later mission nor a fresh map notifications controller brings that notice back.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Velvomex.Renrevel;
using Velvomex.Renrevel.Events;
using Velvomex.Renrevel.Mission;
using Velvomex.Renrevel.Utils;
using Velvomex.Renrevel.Views;
using Xunit;

public class NoticeTests
{
    /// <summary>
    /// Only the Id is set on the model, and it goes through the static event that every subscriber
    /// hears, just as the game's own completions do.
    /// </summary>
    static void Mission(int id) => EventManager.DoMissionCompletionNotification(new MissionModel { Data = { Id = id } });

    static NotificationType[] Notices(Scene scene) =>
        scene.game.notificationController.notifications.Select(n => n.notificationType).ToArray();

    [Fact]
    public void MissionFourAddsTheDenAndPermitNotices()
    {
        var scene = World.Start();
        Mission(3);
        Assert.Empty(Notices(scene));

        Mission(4);
        Assert.Equal(new[] { NotificationType.DragonDenNotification, NotificationType.PermitShopNotification }, Notices(scene));
    }

    [Theory]
    [InlineData(NotificationType.DragonDenNotification, HudView.DogHouseView, false)]
    [InlineData(NotificationType.DragonDenNotification, HudView.DogHouseView, true)]
    [InlineData(NotificationType.PermitShopNotification, HudView.PermitShopView, false)]
    public void ClosingANoticeShowsItsScreenAndStopsLaterNotices(NotificationType type, HudView screen, bool backKey)
    {
        var scene = World.Start();
        var notices = scene.game.notificationController;
        Mission(4);
        notices.OnNotificationClicked(notices.notifications.Single(n => n.notificationType == type));
        var view = scene.views.openViews.Single();
        // Collects the value of every public field of LanguageConstants. A Text that is empty or
        // still shows one of these values counts as left unfilled.
        var keys = typeof(LanguageConstants).GetFields().Select(f => (string)f.GetValue(null));
        Assert.All(view.gameObject.GetComponentsInChildren<Text>(), t => Assert.False(string.IsNullOrEmpty(t.text) || keys.Contains(t.text), t.text));

        if (backKey)
        {
            Input.PressKey(KeyCode.Escape);
            Engine.Step();
        }
        else if (view is DragonDenNotificatioView den) den.OnPressCloseBtn();
        else ((PermitShopNotificatioView)view).OnPressCloseBtn();

        Assert.Empty(scene.views.openViews);
        Assert.DoesNotContain(type, Notices(scene));
        Assert.Equal(screen, scene.hud.tabViewController.currentSubTab);
        Assert.True(scene.views.newHudViewsController.GetViewObjectFor(screen).activeSelf);
        Mission(5);
        Assert.DoesNotContain(type, Notices(scene));

        // Takes the old controller off the event and puts a new instance in its place, so the
        // check after mission 6 cannot rest on anything the old instance held.
        EventManager.MissionCompletionNotification -= scene.game.mapNotificationsController.HandleMissionCompletedNotification;
        scene.game.mapNotificationsController = new MapNotificationsController();
        Mission(6);
        Assert.DoesNotContain(type, Notices(scene));
    }

    [Fact]
    public void ABoughtPermitStopsThePermitNotice()
    {
        // The purchase flag is saved before the scene loads, so at mission 4 only the den notice
        // is queued.
        var scene = World.Start(save: () => PlayerPrefs.SetInt(Constants.PermitPurchasedKey, 1));
        Mission(4);
        Assert.Equal(new[] { NotificationType.DragonDenNotification }, Notices(scene));
    }
}
