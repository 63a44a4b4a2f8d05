/*
 * Coordinates the virality feature: it holds the player's Facebook friend lists, decides when to
 * fire the onboarding notification, and routes button presses to the puzzle, kennel or onboarding
 * views. Initialize must run first: it creates the puzzle and profile-picture helpers, applies
 * config overrides and copies the friend lists when Facebook is logged in. While the component is
 * enabled, social fetch events refresh those lists and recount the found pieces. When the
 * notification fires depends on persisted flags and on a polling coroutine that compares level
 * progress with a threshold.
 */
using UnityEngine;
using System.Collections;
using Velvomex.Renrevel.Utils;
using System.Collections.Generic;
using Velvomex.Renrevel.Virality;
using Velvomex.Renrevel.NSSocial;
using Velvomex.Renrevel.Events;
using Velvomex.Renrevel.Database;
using Velvomex.Renrevel.Analytic;
using Velvomex.Renrevel.Game;

namespace Velvomex.Renrevel.Virality {
    public class ViralityController : MonoBehaviour {

        /// <summary>
        /// Taken from the HUD in Initialize; every method that opens a tab uses it.
        /// </summary>
        TabViewController tabViewController;
        public ViralityPuzzleController viralityPuzzleController;
        public FacebookProfilePicController facebookProfilePicController;

        /// <summary>
        /// Dog identifier passed to the dog-house controller for purchase, price and the kennel
        /// tab.
        /// </summary>
        const int DuffyDogID = 15;

        public Dictionary<string, FacebookFriendsModel> facebookFriendsDict; // List of friend user has not invited yet
        public Dictionary<string, FacebookFriendsModel> facebookPlayerFriendsDict; // List of friends playing game

        private Coroutine levelProgressionPercentageCoroutine;
        float coroutineDelay = 10f;
        /// <summary>
        /// Progress percentage at which the onboarding notification fires; Initialize may replace
        /// it from config.
        /// </summary>
        float farmValuePercentageThreshold = 60f;

        public int PuzzlePieces
        {
            get
            {
                return viralityPuzzleController.PuzzlePiecesClaimed;
            }
        }

        public int MaxPuzzlePiecesToFind
        {
            get
            {
                return viralityPuzzleController.MaxPuzzlePiecesToFind;
            }
        }
	
	    /// <summary>
	    /// Listeners exist only while the component is enabled, so fetch results that arrive while
	    /// it is disabled are not applied.
	    /// </summary>
	    public void OnEnable () 
        {
            SocialEvents.FetchInvitableFriendsCompleteEvent.AddListener(FetchFacebookUninvitedFriends);
            SocialEvents.FetchFriendsPlayingGameCompleteEvent.AddListener(FetchFacebookFriendsPlayingGame);
	    }

        public void OnDisable () 
        {
            SocialEvents.FetchInvitableFriendsCompleteEvent.RemoveListener(FetchFacebookUninvitedFriends);
            SocialEvents.FetchFriendsPlayingGameCompleteEvent.RemoveListener(FetchFacebookFriendsPlayingGame);
        }

        public void FetchFacebookUninvitedFriends (object facebookFriendsObject) 
        {
            // The as-cast leaves the field null when the payload is not this dictionary type; the
            // puzzle controller's invite methods then return early.
            facebookFriendsDict = facebookFriendsObject as Dictionary<string, FacebookFriendsModel>;

            viralityPuzzleController.FacebookFriendsRecieved();

            facebookProfilePicController.DownloadAllInvitableFriendsProfilePic();
        }

        public void FetchFacebookFriendsPlayingGame (object facebookFriendsObject) 
        {
            facebookPlayerFriendsDict = facebookFriendsObject as Dictionary<string, FacebookFriendsModel>;

            // The found count is updated before the puzzle view is notified.
            CheckForNewPiece();
            viralityPuzzleController.FacebookPlayingFriendsRecieved();

            facebookProfilePicController.DownloadAllPlayingFriendsProfilePic();
        }

        void CheckForNewPiece () 
        {
            int totalFriends = 0;
            // A missing list counts as zero friends, which still gives one found piece.
            if (facebookPlayerFriendsDict != null) {
                totalFriends = facebookPlayerFriendsDict.Count; 
            }

            Debug.Log ("Total Friends : " + totalFriends);
            viralityPuzzleController.CheckForNewPieceFound(totalFriends);
        }

        public void Initialize () 
        {
            viralityPuzzleController = new ViralityPuzzleController();
            facebookProfilePicController = new FacebookProfilePicController();

            tabViewController = GameController.SharedInstance.viewController.hudPanelViewController.tabViewController;

            // Keys missing from the config keep the defaults of 60 percent and 10 invites.
            Dictionary<string, string> viralityConfig = Utility.CustomStringtoDictionary(Configs.ViralityConfigs);

            if (viralityConfig.ContainsKey("FarmValuePercentageThreshold")) {
                farmValuePercentageThreshold = Utility.toFloat(viralityConfig["FarmValuePercentageThreshold"]); 
            }

            if (viralityConfig.ContainsKey("FbInviteRequestsLimit")) {
                viralityPuzzleController.SetFbInviteRequestsLimit(Utility.toFloat(viralityConfig["FbInviteRequestsLimit"])); 
            }

            LoadFacebookFriends();
        }

        void LoadFacebookFriends() 
        {
            FacebookController fbCtrl = FacebookController.Instance;

            // When Facebook is not logged in, the lists are left as they are and are filled later
            // by the fetch events.
            if (fbCtrl.IsFacebookLoggedIn) {
                facebookPlayerFriendsDict = fbCtrl.FriendsDict;
                facebookFriendsDict = fbCtrl.InvitableFriendsDict;
                facebookProfilePicController.DownloadAllInvitableFriendsProfilePic();
                facebookProfilePicController.DownloadAllPlayingFriendsProfilePic();
            }
        }

        /// <summary>
        /// Three cases, checked in order. A notification fired earlier whose story is still unseen
        /// is fired again. Otherwise, once any dog is bought, the one-time method runs. Otherwise,
        /// while the story is unseen or the player was never taken to the kennel, and no
        /// notification went out for this level, a progress poll is started after stopping any
        /// previous one, so only one poll runs.
        /// </summary>
        public void CheckLevelProgressionPercentage()
        {
            if (DatabaseManager.GetBool("viralityNotificationFired", false) && !DatabaseManager.GetBool("ViralitySeenTheStory", false)) 
            {
                FireViralityOnBoardingNotification ();
            }
            else if (GameController.SharedInstance.dogHouseController.IsAnyDogPurchased) 
            {
                FireViralityOnBoardingNotificationOneTime();
            } 
            else if (!DatabaseManager.GetBool("ViralitySeenTheStory", false) || !DatabaseManager.GetBool("IsUserTakenToKennel", false))
            {
                if (DatabaseManager.GetBool("IsAlreadyNotifyForCurrentLevel", false) == false) {
                    if (levelProgressionPercentageCoroutine != null)
                    {
                        GameController.SharedInstance.isoController.isoRef.coroutineRunner.StopCoroutine(levelProgressionPercentageCoroutine);
                    }
                    // The poll runs on the iso controller's coroutine runner, so it is started and
                    // stopped there rather than on this component.
                    levelProgressionPercentageCoroutine = GameController.SharedInstance.isoController.isoRef.coroutineRunner.StartCoroutine(CheckLevelProgressionPercentageCoroutine(coroutineDelay));
                }
            }
        }

        /// <summary>
        /// Polls by recursion: after the delay it fires if progress has reached the threshold, and
        /// otherwise calls CheckLevelProgressionPercentage, which starts a new poll. With the
        /// defaults, 45 percent at 10 seconds starts another poll and 62 percent at 20 seconds
        /// fires.
        /// </summary>
        public IEnumerator CheckLevelProgressionPercentageCoroutine(float delay)
        {
            yield return new WaitForSeconds(delay);
            if (GameController.SharedInstance.levelProgressionController.GetLevelProgressInPercentage() >= farmValuePercentageThreshold)
            {
                FireViralityOnBoardingNotification();
            }
            else 
            {
                CheckLevelProgressionPercentage();
            }
        }

        public void FireViralityOnBoardingNotificationOneTime () 
        {
        }

        /// <summary>
        /// Setting IsAlreadyNotifyForCurrentLevel keeps the third case of
        /// CheckLevelProgressionPercentage from polling until ResetState clears it;
        /// viralityNotificationFired makes later checks fire again while the story stays unseen.
        /// </summary>
        public void FireViralityOnBoardingNotification()
        {
            if (levelProgressionPercentageCoroutine != null)
            {
                GameController.SharedInstance.isoController.isoRef.coroutineRunner.StopCoroutine(levelProgressionPercentageCoroutine);
            }

            DatabaseManager.SetBool("IsAlreadyNotifyForCurrentLevel", true);
            DatabaseManager.SetBool("viralityNotificationFired", true);
            AnalyticsController.SendDuffyUIImpressionsAnalytics(GameController.SharedInstance.levelProgressionController.WoolLevel);
            EventManager.DoFireViralityOnBoardingNotification();
        }

        public void NewPieceFoundNotificationViewButtonClicked()
        {
            ShowPuzzleView();
        }

        public void OnBoardViewButtonClicked (bool isSolvePuzzleUser) 
        {
            if (isSolvePuzzleUser) 
            {
                ShowPuzzleView();
            } 
            else 
            {
                ShowDogKennelView();
            }
        }

        /// <summary>
        /// With the default maximum of 6, the pet unlocks only when at least 6 pieces are claimed;
        /// fewer claimed pieces open the puzzle view instead.
        /// </summary>
        public void OnDogKennelRevealButtonClicked () 
        {
            if (PuzzlePieces >= MaxPuzzlePiecesToFind) 
            {
                UnlockPetAndShowKennel();
            }
            else 
            {
                ShowPuzzleView();
            }
        }

        public bool IsUserConnectedToSocialNetwork ()
        {
            // Returns false as written, so ShowSocialView takes the connect branch.
            return false;
        }

        public void ShowSocialView () 
        {
            if (IsUserConnectedToSocialNetwork()) {
                ShowInviteFriendsView();    
            } 
            else {
                ShowConnectToSocialNetworkView();
            }
        }

        public void SendInvitation (List<string> invitingFriendsList ) {
            FacebookController.Instance.InviteFriendsUsingIDs(invitingFriendsList);
        }

        public void UnlockPetAndShowKennel () 
        {
            UnlockPet ();

            tabViewController.OpenSubTab(HudView.DogHouseView, HUDTabButtons.Build, true);
        }

        public void UnlockPet () 
        {
            // Differs from PurchasePet only in the last argument passed to PurchaseDog.
            GameController.SharedInstance.dogHouseController.PurchaseDog(DuffyDogID, false, true);
        }

        public bool PurchasePet () 
        {
            return GameController.SharedInstance.dogHouseController.PurchaseDog(DuffyDogID, false, false);
        }

        public int GetPetPrice () 
        {            
            return GameController.SharedInstance.dogHouseController.DogCostAtIndex(DuffyDogID);
        }

        void ShowDogKennelView () 
        {
            tabViewController.OpenSubTab(HudView.DogHouseView, HUDTabButtons.Build, DuffyDogID);
        }

        void ShowPuzzleView () 
        {
            // Until the story has been seen, the onboarding notification is fired and its view is
            // created in place of the puzzle tab.
            if (!DatabaseManager.GetBool("ViralitySeenTheStory", false)) 
            {
                FireViralityOnBoardingNotification();
                GameController.SharedInstance.viewController.CreateNotificationView(Views.ViewController.GetNotificationViewModel(NotificationViewType.ViralityOnBoardingView, true, Vector3.up * 8f, ViewTransition.NotificationView));
            }
            else
            {
                tabViewController.OpenSubTab(HudView.ViralityPuzzleView, HUDTabButtons.Build, true);
            }
        }

        void ShowConnectToSocialNetworkView () 
        {
        }

        void ShowInviteFriendsView () 
        {
        }

        #region LoadSaveState

        public void SaveState () 
        {
            viralityPuzzleController.SaveState ();
        }

        public Dictionary<string, string> GetUserState () 
        {
            // Starts from the puzzle controller's stored counts and adds the story flag as "1" or
            // "0".
            Dictionary<string, string> state = viralityPuzzleController.GetUserState();

            state["ViralitySeenTheStory"] = DatabaseManager.GetBool("ViralitySeenTheStory", false) ? "1" : "0";

            return state;
        }

        public void ResetState()
        {
            // Clearing the per-level flag lets the progress poll start again in the third case.
            DatabaseManager.SetBool("IsAlreadyNotifyForCurrentLevel", false);
            CheckLevelProgressionPercentage();
        }

        #endregion LoadSaveState

    }
}
