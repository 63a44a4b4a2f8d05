/*
 * Drives the trophy cabinet through its press handler. Tap builds a world at a chosen wool level
 * when no scene is passed, saves that level's sheep count and presses the cabinet. The tests then
 * read the table rows, the trophy won and its saved flag, the queued trophy notice, and the reward
 * dialogs. Those dialogs open one at a time from the info controller's queue. Claiming a dialog
 * credits the level's currency, clears the flag and closes the dialog, after which the next queued
 * dialog opens.
 */
using System.Linq;
using UnityEngine;
using Velvomex.Renrevel.Notification;
using Velvomex.Renrevel.TrophyCabnet;
using Velvomex.Renrevel.Utils;
using Velvomex.Renrevel.Views;
using Xunit;

public class TrophyTests
{
    /// <summary>
    /// Flag key for wool level 2; the trophy index is appended, so Flag + 0 is the first trophy and
    /// Flag + 1 the second.
    /// </summary>
    const string Flag = Constants.trophyCabnetNotification + "Level2Trophy";

    static Scene Tap(float sheep, int woolLevel = 2, Scene scene = null)
    {
        // The wool level is written only when Tap builds the world itself; a scene that is passed
        // in keeps its own save.
        scene ??= World.Start(() => PlayerPrefs.SetInt("WoolLevel", woolLevel));
        PlayerPrefs.SetFloat(Constants.TrophyCabnetSheepCount + woolLevel, sheep);
        scene.trophyCabnet.OnPress(Vector3.zero);
        return scene;
    }

    static RewardTrophyCabnetView Dialog(Scene scene) => (RewardTrophyCabnetView)scene.views.openViews.Single();

    [Fact]
    public void TheTableShowsEachLevelsNextRewardAndTheCurrentProgress()
    {
        var scene = World.Start(() =>
        {
            PlayerPrefs.SetInt(Constants.IsTrophyCabnetInitialized, 1);
            PlayerPrefs.SetString(Constants.ServerKeyTrophyCabnet, "Level1=1;Level2=0");
            PlayerPrefs.SetFloat(Constants.TrophyCabnetSheepCount + 1, 200);
        });
        // Reuses the prepared scene, so only level 2's count of 50 is added before the press.
        Tap(50, 2, scene);

        var table = scene.views.newHudViewsController.GetViewObjectFor(HudView.TrophyCabnet).GetComponent<TrophyCabnetRefs>().trophyCabnet_tableView;
        var rows = table.gameObject.GetComponentsInChildren<TrophyCabnetItemRefs>();
        Assert.Equal(Constants.MaxWoolLevelCount, rows.Length);
        // Level 1 row: 200 against a goal of 500 gives 200/500 and a slider of 0.4, with the
        // border off.
        Assert.Equal(("10", "200/500", 0.4f, false), (rows[0].reward.text, rows[0].goal.text, rows[0].slidervalue.value, rows[0].border1.activeSelf));
        // Level 2 row, the level being played: 50/100 gives 0.5, and only this row has its border
        // on.
        Assert.Equal(("10", "50/100", 0.5f, true), (rows[1].reward.text, rows[1].goal.text, rows[1].slidervalue.value, rows[1].border1.activeSelf));
        Assert.True(rows[2].woolLevelOverlay.activeSelf);
        Assert.Equal(100, table.scrollY);
    }

    [Fact]
    public void EnoughSheepWinsATrophyAndQueuesItsDialog()
    {
        var scene = Tap(99);
        Assert.Empty(scene.views.openViews);

        // 99 sheep opened nothing, but 100 reaches level 2's first goal, so trophy 0 is won and
        // its dialog shows a reward of 10.
        Tap(100, 2, scene);

        Assert.Equal(1, scene.trophyCabnet.LevelTrophy(2));
        Assert.Equal(1, PlayerPrefs.GetInt(Flag + 0));
        var notice = Assert.IsType<TrophyNotificationModel>(scene.game.notificationController.notifications.Single());
        Assert.Equal((0, 2), (notice.trophyType, notice.woolLevel));
        Assert.Equal("10", Dialog(scene).RewardPrice.text);
    }

    [Theory]
    [InlineData(2, Constants.TotalSpiritWools, 10)]
    [InlineData(5, Constants.GoldenWool, 200 + 1)]
    public void ClaimingCreditsTheLevelsCurrencyAndClearsTheFlag(int woolLevel, string balance, float expected)
    {
        var scene = Tap(100, woolLevel);

        Dialog(scene).ClaimedButtonClicked();

        Assert.Equal(expected, PlayerPrefs.GetFloat(balance));
        Assert.Equal(0, PlayerPrefs.GetInt(Constants.trophyCabnetNotification + "Level" + woolLevel + "Trophy0"));
        Assert.Empty(scene.game.notificationController.notifications);
        Assert.Empty(scene.views.openViews);
    }

    [Fact]
    public void TwoQueuedDialogsShowOneAfterTheOther()
    {
        // 500 sheep passes two goals at once, so two dialogs are queued and shown in turn: 10 and
        // then 20, which credit 30 in total.
        var scene = Tap(500);
        Assert.Equal(2, scene.game.infoController.queue.Count);
        Assert.Equal("10", Dialog(scene).RewardPrice.text);

        Dialog(scene).ClaimedButtonClicked();

        Assert.Equal("20", Dialog(scene).RewardPrice.text);
        Dialog(scene).ClaimedButtonClicked();
        Assert.Equal(30, PlayerPrefs.GetFloat(Constants.TotalSpiritWools));
        Assert.Equal(0, PlayerPrefs.GetInt(Flag + 1));
        Assert.Empty(scene.game.infoController.queue);
    }
}
