using UnityEngine;
using Velvomex.Renrevel.Database;
using Velvomex.Renrevel.InfoQueue;
using Velvomex.Renrevel.Iso;
using Velvomex.Renrevel.LevelProgression;
using Velvomex.Renrevel.Notification;
using Velvomex.Renrevel.Utils;
using Velvomex.Renrevel.Views;
using Velvomex.Renrevel.Virality;

namespace Velvomex.Renrevel.Game
{
    /// <summary>
    /// Every controller reaches the others through SharedInstance. The MonoBehaviour controllers
    /// are scene references; levelProgressionController is made in Awake, mapNotificationsController
    /// in Start.
    /// </summary>
    public class GameController : MonoBehaviour
    {
        public static GameController SharedInstance;

        public IsoController isoController;
        public ViewController viewController;
        public NotificationController notificationController;
        public InterstitialController interstitialController;
        public ViralityController viralityController;
        public TutorialController tutorialController;
        public PermitShopController permitShopController;
        public DogHouseController dogHouseController;
        public InfoController infoController;
        public LittleDragonCaveController littleDragonCaveController;
        public LevelProgressionController levelProgressionController;
        public MapNotificationsController mapNotificationsController;

        /// <summary>
        /// True until the tutorial has been completed (TutorialCompletedKey).
        /// </summary>
        public bool IsTutorialMode
        {
            get { return !DatabaseManager.GetBool(Constants.TutorialCompletedKey, false); }
        }

        void Awake()
        {
            SharedInstance = this;
            levelProgressionController = new LevelProgressionController();
        }

        /// <summary>
        /// Order matters: ads are initialised before LoadData shows any, virality before its first
        /// progress check.
        /// </summary>
        void Start()
        {
            // Iso world
            isoController.isoRef.trainController.Initialize();
            isoController.isoRef.cartController.Initialize();
            isoController.trophyCabnet.InitializeDefaultSheep();

            // Pet
            littleDragonCaveController.Initialize();
            littleDragonCaveController.StartDragon();

            mapNotificationsController = new MapNotificationsController();

            viralityController.Initialize();
            viralityController.CheckLevelProgressionPercentage();

            MopubInterstitialController.Instance.Initialize();
            interstitialController.LoadData();
        }

        public void CloseTabPanel()
        {
            viewController.hudPanelViewController.tabViewController.CloseTabPanel();
        }

        void OnApplicationQuit()
        {
            viralityController.SaveState();
        }
    }
}
