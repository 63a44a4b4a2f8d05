/*
 * Exercises the virality puzzle: the onboarding notice and story, pieces found from friends who
 * play, claiming pieces one at a time, hiring a detective, unlocking the pet and inviting friends.
 * Start saves the found, claimed and seen-story values before the scene loads, and save can add
 * more, such as friend lists or a log-in. V and P reach the live controllers through
 * GameController.SharedInstance, so they refer to the current world only after Start. OpenPuzzle
 * presses the kennel reveal button and returns the puzzle view from the opened sub-tab.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Velvomex.Renrevel.Game;
using Velvomex.Renrevel.Notification;
using Velvomex.Renrevel.NSSocial;
using Velvomex.Renrevel.Utils;
using Velvomex.Renrevel.Views;
using Velvomex.Renrevel.Virality;
using Xunit;

public class ViralityTests
{
    static ViralityController V => GameController.SharedInstance.viralityController;
    static ViralityPuzzleController P => V.viralityPuzzleController;

    static Scene Start(int found = 1, int claimed = 0, bool seen = true, Action save = null) => World.Start(() =>
    {
        PlayerPrefs.SetInt("ViralityPuzzlePiecesFound", found);
        PlayerPrefs.SetInt("ViralityPuzzlePiecesClaimed", claimed);
        PlayerPrefs.SetInt("ViralitySeenTheStory", seen ? 1 : 0);
        save?.Invoke();
    });

    /// <summary>
    /// Appends count friends whose ID and name are the prefix plus an index, so prefix p with count
    /// 2 gives p0 and p1. Different prefixes keep IDs apart when one list is filled twice.
    /// </summary>
    static void Friends(List<FacebookFriendsModel> list, int count, string prefix)
    {
        for (int i = 0; i < count; i++) list.Add(new FacebookFriendsModel { ID = prefix + i, FriendName = prefix + i });
    }

    static List<GeneralNotificationModel> Notices(NotificationType type) =>
        GameController.SharedInstance.notificationController.notifications.Where(n => n.notificationType == type).ToList();

    static ViralityPuzzleViewController OpenPuzzle(Scene s)
    {
        V.OnDogKennelRevealButtonClicked();
        return s.hud.tabViewController.currentSubTabObject.GetComponent<ViralityPuzzleViewController>();
    }

    [Fact]
    public void TheOnboardingFiresAtTheThresholdAndNotBelow()
    {
        // At 59.9 percent nothing shows after 10.5. Raising the value to 60 and running 10 more
        // raises exactly one notice.
        Start(seen: false, save: () => PlayerPrefs.SetFloat(Constants.MissionPercentageKey, 59.9f));
        Engine.Run(10.5f);
        Assert.Empty(Notices(NotificationType.ViralityOnBoardingNotification));

        PlayerPrefs.SetFloat(Constants.MissionPercentageKey, 60);
        Engine.Run(10);
        Assert.Single(Notices(NotificationType.ViralityOnBoardingNotification));
    }

    [Fact]
    public void AStateResetRestartsTheProgressWaitInsteadOfAddingASecondOne()
    {
        Start(seen: false, save: () => PlayerPrefs.SetFloat(Constants.MissionPercentageKey, 59.9f));
        Engine.Run(10.5f);
        // Resets in the middle of the wait. The notice is absent at 9.8 and present at 10.2 after
        // this point, so the wait starts over rather than a second one running alongside.
        V.ResetState();
        PlayerPrefs.SetFloat(Constants.MissionPercentageKey, 60);

        Engine.Run(9.8f);
        Assert.Empty(Notices(NotificationType.ViralityOnBoardingNotification));
        Engine.Run(0.4f);
        Assert.Single(Notices(NotificationType.ViralityOnBoardingNotification));
    }

    [Theory]
    [InlineData(true, HudView.ViralityPuzzleView)]
    [InlineData(false, HudView.DogHouseView)]
    public void TheStorysEndOpensThePuzzleForASolvePuzzlePlayerAndTheKennelOtherwise(bool solvePuzzle, HudView opened)
    {
        var s = Start(seen: false, save: () => PlayerPrefs.SetFloat(Constants.MissionPercentageKey, 60));
        Engine.Run(10);
        // Both paths open the onboarding story view. The Theory data ties the reveal-button path
        // to the puzzle screen and the notice path to the kennel screen.
        if (solvePuzzle) V.OnDogKennelRevealButtonClicked();
        else s.game.notificationController.OnNotificationClicked(Notices(NotificationType.ViralityOnBoardingNotification)[0]);
        var story = (ViralityOnBoardingViewController)s.views.openViews.Last();

        // Help, 11.8 of time, NextStory and 0.6 more take the story to its end. No view is then
        // open and the onboarding notice is gone.
        story.HelpButtonClicked();
        Engine.Run(11.8f);
        story.NextStory();
        Engine.Run(0.6f);

        Assert.Empty(s.views.openViews);
        Assert.Empty(Notices(NotificationType.ViralityOnBoardingNotification));
        Assert.Equal(opened, s.hud.tabViewController.currentSubTab);
        Assert.True(s.hud.tabViewController.currentSubTabObject.activeSelf);
    }

    [Theory]
    [InlineData(3, 4)]
    [InlineData(8, 6)]
    public void PiecesAreFoundFromFriendsPlayingCappedAtSix(int friends, int found)
    {
        // Friends are listed before the scene loads. With found starting at 1, three friends give
        // 4 pieces and eight friends stop at 6.
        Start(save: () => Friends(FacebookController.PlayingFriends, friends, "p"));
        FacebookController.Instance.LogIn();
        Assert.Equal(found, P.TotalPuzzlePieces);
    }

    [Fact]
    public void NoPieceFoundNoticeBeforeTheFirstClaim()
    {
        // With claimed at 0 the log-in still adds pieces but raises no found notice.
        Start(claimed: 0, save: () => Friends(FacebookController.PlayingFriends, 2, "p"));
        FacebookController.Instance.LogIn();
        Assert.Empty(Notices(NotificationType.PuzzlePieceFoundNotification));
    }

    [Fact]
    public void ANewPieceRaisesANoticeWhosePopUpShowsTheCountAndOpensThePuzzle()
    {
        var s = Start(claimed: 1, save: () => Friends(FacebookController.PlayingFriends, 2, "p"));
        FacebookController.Instance.LogIn();
        // With claimed at 1, two playing friends raise exactly one found notice, and its pop-up
        // shows 2.
        s.game.notificationController.OnNotificationClicked(Assert.Single(Notices(NotificationType.PuzzlePieceFoundNotification)));
        var popUp = (ViralityPuzzlePieceFoundViewController)s.views.openViews.Last();
        Assert.Equal("2", popUp.piecesFoundText.text);

        popUp.TakeMeThereClicked();
        Engine.Step();

        // A destroyed Unity object converts to false, so this checks that the pop-up was destroyed
        // within one step.
        Assert.False(popUp);
        Assert.Empty(Notices(NotificationType.PuzzlePieceFoundNotification));
        Assert.Equal(HudView.ViralityPuzzleView, s.hud.tabViewController.currentSubTab);
        Assert.Equal(2, P.PuzzlePiecesClaimed);
    }

    [Fact]
    public void ClaimingAnimatesOnePieceAStepUpToTheFoundCount()
    {
        var s = Start(found: 4, claimed: 1, save: () => FacebookController.Instance.LogIn());
        var puzzle = OpenPuzzle(s);
        // The list starts from the claimed count after opening, which is 2. The loop records each
        // change, giving 3 and then 4: one piece at a time, stopping at the found count of 4.
        var steps = new List<int> { P.PuzzlePiecesClaimed };
        for (int i = 0; i < 250; i++)
        {
            Engine.Step();
            if (P.PuzzlePiecesClaimed != steps.Last()) steps.Add(P.PuzzlePiecesClaimed);
        }

        Assert.Equal(new[] { 2, 3, 4 }, steps);
        Assert.Equal(Vector3.one, puzzle.piecesList[3].transform.localScale);
        Assert.Equal(new[] { true, true, true, true, false, false }, puzzle.piecesList.Select(p => p.activeSelf));
        Assert.Equal("4/6", puzzle.remaningPieces.text);
    }

    [Theory]
    [InlineData(200, 6, 50)]
    [InlineData(149, 1, 149)]
    public void ADetectiveBoughtFillsThePiecesAndOneRefusedChangesNothing(float wool, int found, float woolLeft)
    {
        // 200 wool hires the detective: pieces fill to 6, 150 is spent leaving 50, and a pet
        // counts as bought. 149 is refused, leaving one piece and the wool untouched.
        var s = Start(save: () => PlayerPrefs.SetFloat(Constants.GoldenWool, wool));
        OpenPuzzle(s).HireDetectiveClicked();

        Assert.Equal(found, P.TotalPuzzlePieces);
        Assert.Equal(woolLeft, PlayerPrefs.GetFloat(Constants.GoldenWool));
        Assert.Equal(found == 6, s.game.dogHouseController.IsAnyDogPurchased);
    }

    [Fact]
    public void WithAllSixClaimedTheUnlockButtonUnlocksThePetAndOpensTheShareView()
    {
        // Found 6 and claimed 5: after 2.5 the last claim has finished and the unlock button
        // shows. Unlocking saves pet 15 as bought, hides the puzzle and opens the share view.
        var s = Start(found: 6, claimed: 5, save: () => FacebookController.Instance.LogIn());
        var puzzle = OpenPuzzle(s);
        Engine.Run(2.5f);
        Assert.True(puzzle.unlockPetButton.gameObject.activeSelf);

        puzzle.UnlockPetButtonClicked();

        Assert.Equal(1, PlayerPrefs.GetInt(Constants.DogPurchased + 15));
        Assert.Equal(200, PlayerPrefs.GetFloat(Constants.GoldenWool));
        Assert.False(puzzle.gameObject.activeSelf);
        Assert.StartsWith("ShareUnlockedNewPetView", s.views.openViews.Last().name);
    }

    [Fact]
    public void TheEleventhSelectedFriendIsNotInvited()
    {
        var s = Start(save: () => Friends(FacebookController.InvitableFriends, 12, "f"));
        var puzzle = OpenPuzzle(s);
        puzzle.FacebookLoginClicked();
        puzzle.FindMorePiecesClicked();
        // Selects 11 of the 12 invitable friends. Only f0 to f9 are invited, and every selection
        // is cleared afterwards.
        foreach (var cell in puzzle.tableView.gameObject.GetComponentsInChildren<FacebookFriendItemRefs>().Take(11)) cell.OnFriendItemClicked();

        puzzle.SendInvitationClicked();

        Assert.Equal(Enumerable.Range(0, 10).Select(i => "f" + i), FacebookController.InvitedIDs);
        Assert.DoesNotContain(V.facebookFriendsDict.Values, f => f.isFriendSelected);
    }

    [Fact]
    public void ANewListOfFriendsPlayingRefillsTheirOpenTable()
    {
        var s = Start(save: () => Friends(FacebookController.PlayingFriends, 2, "p"));
        var puzzle = OpenPuzzle(s);
        puzzle.FacebookLoginClicked();
        puzzle.FindMorePiecesClicked();
        puzzle.PlayingFriendsTabClicked();

        // Adds q0 to q2 to the same list and logs in again. The open table is refilled with 5
        // rows: the 2 earlier friends plus the 3 new ones.
        Friends(FacebookController.PlayingFriends, 3, "q");
        FacebookController.Instance.LogIn();

        Assert.Equal(5, puzzle.playingFriendsTableView.gameObject.GetComponentsInChildren<FacebookFriendItemRefs>().Length);
    }

    [Fact]
    public void ThePieceCountsAreSavedWhenTheApplicationQuits()
    {
        var s = Start(save: () => Friends(FacebookController.PlayingFriends, 2, "p"));
        FacebookController.Instance.LogIn();
        OpenPuzzle(s);

        // Quitting writes the live counts: found is 3, from 1 plus two friends, and claimed is 1
        // although the save started at 0.
        Engine.Quit();

        Assert.Equal(3, PlayerPrefs.GetInt("ViralityPuzzlePiecesFound"));
        Assert.Equal(1, PlayerPrefs.GetInt("ViralityPuzzlePiecesClaimed"));
    }
}
