// Stand-in for the game's analytics service (AnalyticsController): each event is printed with its values.
using System;

namespace Velvomex.Renrevel.Analytic
{
    public class AnalyticsController
    {
        static void Log(string name, params object[] values)
        {
            Console.WriteLine("[Analytics] " + name + (values.Length > 0 ? ": " + string.Join(", ", values) : ""));
        }

        public static void SendRewardedInterstitialAdHealthAnalytics(string status) { Log("RewardedInterstitialAdHealth", status); }
        public static void SendRewardedInterstitialAdEngangmentAnalytics(int woolLevel) { Log("RewardedInterstitialAdEngagement", woolLevel); }
        public static void SendRewardedInterstitialAdImpressionAnalytics(int woolLevel) { Log("RewardedInterstitialAdImpression", woolLevel); }
        public static void SendRewardedInterstitialAdViewedAnalytics() { Log("RewardedInterstitialAdViewed"); }
        public static void SendForcedInterstitialAdImpressionAnalytics(int woolLevel) { Log("ForcedInterstitialAdImpression", woolLevel); }
        public static void SendAdjustInterstitialAdImpressionEvent() { Log("AdjustInterstitialAdImpression"); }
        public static void SendDuffyUIImpressionsAnalytics(int woolLevel) { Log("DuffyUIImpressions", woolLevel); }
        public static void SendDuffyUIEngagementAnalytics(int woolLevel) { Log("DuffyUIEngagement", woolLevel); }
        public static void SendPieceFoundAnalytics(int piecesClaimed) { Log("PieceFound", piecesClaimed); }
        public static void SendFacebookFriendsInviteAnalytics(int invitedCount) { Log("FacebookFriendsInvite", invitedCount); }
    }
}
