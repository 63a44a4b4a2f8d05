/*
 * String keys for Language.GetText. The lookup uses each constant's value, not its name, so
 * renaming a constant is harmless but changing a value breaks the match. A value the file lacks is
 * returned unchanged, so the key itself appears on screen instead of an error.
 */
namespace Velvomex.Renrevel
{
    /// <summary>
    /// Keys of the texts in Resources/Language.txt. WoolLevelName takes the wool level after it
    /// (WoolLevelName1 to WoolLevelName15).
    /// </summary>
    public class LanguageConstants
    {
        /// <summary>
        /// Constants are in alphabetical order of name. Language trims spaces around each key in
        /// the file, so padding there still matches, but case must agree exactly, since the
        /// dictionary compares case-sensitively.
        /// </summary>
        public const string DragonNotificationViewBtnText = "DragonNotificationViewBtnText";
        public const string DragonNotificationViewDesc = "DragonNotificationViewDesc";
        /// <summary>
        /// The language file's key must equal this value character for character, whatever the
        /// constant is called.
        /// </summary>
        public const string DragonNotificationViewTitle = "DragonNotificationViewTille";
        public const string FacebookConnectCaption = "FacebookConnectCaption";
        public const string FacebookConnectDes = "FacebookConnectDes";
        public const string FacebookConnectTitle = "FacebookConnectTitle";
        public const string FindMorePiece = "FindMorePiece";
        public const string FriendsPlaying = "FriendsPlaying";
        public const string HelpMe = "HelpMe";
        public const string HireDetective = "HireDetective";
        public const string HireDetectiveDescription = "HireDetectiveDescription";
        public const string InviteFriends = "InviteFriends";
        public const string Loading = "Loading";
        public const string Login = "Login";
        public const string PermitNotificationViewBtnText = "PermitNotificationViewBtnText";
        public const string PermitNotificationViewDesc = "PermitNotificationViewDesc";
        public const string PermitNotificationViewTitle = "PermitNotificationViewTille";
        public const string Reward = "Reward";
        public const string TakeMeThere = "TakeMeThere";
        public const string TapToContinueText = "TapToContinueText";
        public const string TrophyCabnetCompleted = "TrophyCabnetCompleted";
        public const string TrophyPanelHeading = "TrophyPanelHeading";
        public const string TrophyRewardClaimText = "TrophyRewardClaimText";
        public const string TrophyRewardHeading = "TrophyRewardHeading";
        public const string Undiscovered = "Undiscovered";
        public const string Unlock = "Unlock";
        public const string ViralityFindMorePieceDes = "ViralityFindMorePieceDes";
        public const string ViralityHelpMeDescription = "ViralityHelpMeDescription";
        public const string ViralityPieceFoundDescription = "ViralityPieceFoundDescription";
        public const string ViralityPuzzleRemainingDes = "ViralityPuzzleRemainingDes";
        public const string ViralityUnlockPet = "ViralityUnlockPet";
        /// <summary>
        /// GetText returns a built key, such as this prefix plus a level the file has no line for,
        /// as that same text.
        /// </summary>
        public const string WoolLevelName = "WoolLevelName";
    }
}
