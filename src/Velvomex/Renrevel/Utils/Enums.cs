/*
 * Shared enums. OnNotificationClicked maps NotificationType to NotificationViewType case by case,
 * so their member orders need not line up.
 */
namespace Velvomex.Renrevel.Utils
{
    public enum RewardType
    {
        /// <summary>
        /// TrophyRewardTypes pays GoldenWool at wool levels 5, 10 and 15 and SpiritWool at all
        /// other levels.
        /// </summary>
        GoldenWool,
        SpiritWool
    }

    /// <summary>
    /// Views that the notices open.
    /// </summary>
    public enum NotificationViewType
    {
        DragonDenNotificationView,
        PermitShopNotificationView,
        ViralityOnBoardingView,
        ViralityPuzzlePieceFoundView,
        ShareUnlockedNewPet,
        NewsNotificationView
    }

    public enum NotificationType
    {
        DragonDenNotification,
        PermitShopNotification,
        ViralityOnBoardingNotification,
        PuzzlePieceFoundNotification,
        /// <summary>
        /// Has no case in OnNotificationClicked and falls to its default, which opens the trophy
        /// cabinet panel.
        /// </summary>
        TrophyNotification,
        NewsNotification
    }

    public enum ViewTransition
    {
        BounceView,
        NotificationView
    }

    public enum View
    {
        InternetWarningView,
        RewardTrophyCabnetView
    }

    /// <summary>
    /// HUD sub-tabs.
    /// </summary>
    public enum HudView
    {
        DogHouseView,
        PermitShopView,
        TrophyCabnet,
        ViralityPuzzleView
    }

    public enum HUDTabButtons
    {
        Build
    }

    public enum StarterPackEvent
    {
        StarterPackUnInitialize
    }
}
