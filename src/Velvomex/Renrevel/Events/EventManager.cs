using System;
using Velvomex.Renrevel.Mission;
using Velvomex.Renrevel.Utils;

namespace Velvomex.Renrevel.Events
{
    /// <summary>
    /// Game-wide events; each is raised through its Do method.
    /// </summary>
    public static class EventManager
    {
        public static event Action<MissionModel> MissionCompletionNotification;
        public static event Action<StarterPackEvent> triggerStarterPack;
        /// <summary>
        /// Raised with the vehicle id after the shipping depot changed that vehicle's level.
        /// </summary>
        public static event Action<int> UpdateVehicle;
        /// <summary>
        /// Raised with the rewarded ad's multiplier when its reward starts, and with 1 when it ends.
        /// </summary>
        public static event Action<int> InterstitialReward;
        public static event Action FireViralityOnBoardingNotification;
        public static event Action FirePuzzlePieceFound;

        public static void DoMissionCompletionNotification(MissionModel mModel)
        {
            if (MissionCompletionNotification != null) MissionCompletionNotification(mModel);
        }

        public static void DoTriggerStarterPack(StarterPackEvent status)
        {
            if (triggerStarterPack != null) triggerStarterPack(status);
        }

        public static void DoUpdateVehicle(int vehicleId)
        {
            if (UpdateVehicle != null) UpdateVehicle(vehicleId);
        }

        public static void DoInterstitialReward(int multiplier)
        {
            if (InterstitialReward != null) InterstitialReward(multiplier);
        }

        public static void DoFireViralityOnBoardingNotification()
        {
            if (FireViralityOnBoardingNotification != null) FireViralityOnBoardingNotification();
        }

        public static void DoFirePuzzlePieceFound()
        {
            if (FirePuzzlePieceFound != null) FirePuzzlePieceFound();
        }
    }
}
