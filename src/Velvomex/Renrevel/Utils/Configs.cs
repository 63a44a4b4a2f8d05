namespace Velvomex.Renrevel.Utils
{
    /// <summary>
    /// Remote settings. The defaults are the callers' own field defaults; ad durations are in
    /// seconds, RIAActivatedTime and FIAFrequency in minutes, RIAFrequency in seconds.
    /// </summary>
    public static class Configs
    {
        #region Rewarded Interstitial Ads

        public static bool IsRIAEnabled = true;
        public static int RIARewardDuration = 30;
        public static int RIAActivatedTime = 1;
        public static int RIASessionCount = 0;
        public static int RIASpendingLimit = 100000;
        public static int RIAFrequency = 5;
        public static int RIARewardMultiplier = 2;

        #endregion

        #region Forced Interstitial Ads

        public static bool IsFIAEnabled = true;
        public static int FIAFrequency = 2;
        public static int FIASpendingLimit = 0;
        public static int FIASessionCount = 0;

        #endregion

        public static string MopubAdUnitIDPhone = "InterstitialPhoneAdUnit";

        /// <summary>
        /// "Key=Value;Key=Value", read by ViralityController.Initialize.
        /// </summary>
        public static string ViralityConfigs = "FarmValuePercentageThreshold=60;FbInviteRequestsLimit=10";
    }
}
