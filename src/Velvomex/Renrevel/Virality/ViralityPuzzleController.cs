/*
 * Keeps the counts behind the virality puzzle: pieces found, derived from the number of friends
 * who play, and pieces claimed by the player, with the found count capped at a maximum. The
 * constructor loads both counts from DatabaseManager, and changes made in memory reach storage
 * only through SaveState or ClaimAllPuzzlePieces. It also builds Facebook invitations from the
 * friend dictionary held by ViralityController, applying an invite limit. Friend-list updates are
 * forwarded to the puzzle view controller when one is assigned.
 */
using UnityEngine;
using System.Collections.Generic;
using Velvomex.Renrevel.Views;
using Velvomex.Renrevel.Database;
using Velvomex.Renrevel.Virality;
using Velvomex.Renrevel.Game;
using Velvomex.Renrevel.Utils;
using System.Linq;
using Velvomex.Renrevel.Events;
using Velvomex.Renrevel.NSSocial;
using Velvomex.Renrevel.Analytic;

namespace Velvomex.Renrevel.Virality {
    public class ViralityPuzzleController {

        /// <summary>
        /// Cap on found pieces; CheckForNewPieceFound clamps to it and ViralityController compares
        /// claimed pieces against it.
        /// </summary>
        int maxPuzzlePiecesToFind = 6;
        int puzzlePiecesFound;
        int puzzlePiecesClaimed;
        float fbInviteRequestsLimit = 10;

        public ViralityPuzzleViewController viralityPuzzleViewController;

        // Use this for initialization
        public ViralityPuzzleController () {
            // With nothing stored, the player starts with one found piece and none claimed.
            puzzlePiecesFound   = DatabaseManager.GetInt ("ViralityPuzzlePiecesFound",    1);
            puzzlePiecesClaimed = DatabaseManager.GetInt ("ViralityPuzzlePiecesClaimed",  0);
        }

        public int PuzzlePiecesClaimed {
            get { 
                return puzzlePiecesClaimed;
            }
        }

        public int TotalPuzzlePieces {
            get { 
                return puzzlePiecesFound;
            }
        }

        public int NewPiecesFound {
            get { 
                return puzzlePiecesFound - puzzlePiecesClaimed;
            }
        }

        public int MaxPuzzlePiecesToFind {
            get { 
                return maxPuzzlePiecesToFind;
            }
        }

        public float FbInviteRequestsLimit {
            get { 
                return fbInviteRequestsLimit;
            }
        }


        /// <summary>
        /// One piece is free and each playing friend adds one: 3 friends give 4 pieces, 10 friends
        /// give 11, clamped to 6, and no friends give 1.
        /// </summary>
        public void CheckForNewPieceFound (int totalFriends) {
            puzzlePiecesFound = totalFriends + 1;
            puzzlePiecesFound = Mathf.Clamp (puzzlePiecesFound, 0, MaxPuzzlePiecesToFind);

            FireNewPieceFoundNotification ();
        }

        public void AllPiecesFoundFromDetective () 
        {
            // Changes the count in memory only; SaveState must run for it to be stored.
            puzzlePiecesFound = MaxPuzzlePiecesToFind;
        }

        public void SetFbInviteRequestsLimit (float limit) {
            fbInviteRequestsLimit = limit;
        }

        public void FacebookFriendsRecieved () 
        {
            if (viralityPuzzleViewController != null) {
                viralityPuzzleViewController.FacebookFriendsRecieved ();
            }
        }

        public void FacebookPlayingFriendsRecieved () 
        {
            if (viralityPuzzleViewController != null) {
                viralityPuzzleViewController.FacebookPlayingFriendsRecieved ();
            }
        }

        void FireNewPieceFoundNotification () {
            // No event fires until at least one piece has been claimed; for example, 4 found and 1
            // claimed fires, while 4 found and 0 claimed does not.
            if (puzzlePiecesFound > puzzlePiecesClaimed && puzzlePiecesClaimed >= 1) {
                EventManager.DoFirePuzzlePieceFound ();
            }
        }

        public void ClaimAllPuzzlePieces () {
            puzzlePiecesClaimed = puzzlePiecesFound;

            DatabaseManager.SetInt ("ViralityPuzzlePiecesClaimed", puzzlePiecesClaimed);
        }

        public void ClaimPuzzlePiece () {
            // Raises the claim by one, never past the found count, and does not write to storage.
            if (puzzlePiecesClaimed < puzzlePiecesFound) {
                puzzlePiecesClaimed++;
            }
        }

        // ---------------------------------------- VIRAL - SHARARE CONNECT PUZZLE SUBSCREEN ------------------------------------
        // ---------------------------------------- VIRAL - SHARARE CONNECT PUZZLE SUBSCREEN ------------------------------------
        // ---------------------------------------- VIRAL - SHARARE CONNECT PUZZLE SUBSCREEN ------------------------------------

        #region SocialStreet
        // add friend
        public void SelectFacebookFriendToInvite(string id)
        {
            if (GameController.SharedInstance.viralityController.facebookFriendsDict == null) {
                return;
            }

            FacebookFriendsModel friend = Utility.GetValue<string, FacebookFriendsModel>(GameController.SharedInstance.viralityController.facebookFriendsDict, id);
            viralityPuzzleViewController.SelectFacebookFriend(friend);
        }

        /// <summary>
        /// Collects at most FbInviteRequestsLimit selected IDs in dictionary enumeration order and
        /// clears any selection past the limit. It then rebuilds the dictionary with unselected
        /// friends before selected ones and every selection reset. The invitation goes out only if
        /// at least one ID was collected.
        /// </summary>
        public void SendInvitation () {
            if (GameController.SharedInstance.viralityController.facebookFriendsDict == null) {
                return;
            }

            List<string> invitingFriendsList = new List<string> ();

            foreach (KeyValuePair<string, FacebookFriendsModel> item in GameController.SharedInstance.viralityController.facebookFriendsDict) 
            {
                if (item.Value.isFriendSelected) 
                {
                    // With a limit of 10, the eleventh selected friend and every later one are
                    // deselected and skipped.
                    if (invitingFriendsList.Count >= FbInviteRequestsLimit) 
                    {
                        item.Value.isFriendSelected = false;
                    } 
                    else 
                    {
                        invitingFriendsList.Add (item.Value.ID);
                    }
                }
            }

            // ToList takes a snapshot, so clearing the dictionary below does not empty this
            // sequence; OrderBy reads every key when the loop starts, before any flag is reset,
            // and false sorts before true.
            var friendsWithSelection = GameController.SharedInstance.viralityController.facebookFriendsDict.Values.ToList().OrderBy(x => x.isFriendSelected);

            GameController.SharedInstance.viralityController.facebookFriendsDict.Clear();
            // The table is reloaded once empty and again after the dictionary is refilled.
            viralityPuzzleViewController.ReloadInvitableFriendsTable();

            foreach (FacebookFriendsModel friend in friendsWithSelection) 
            {
                friend.isFriendSelected = false;
                GameController.SharedInstance.viralityController.facebookFriendsDict.Add(friend.ID, friend);
            }
            viralityPuzzleViewController.ReloadInvitableFriendsTable();

            if (invitingFriendsList.Count > 0) {
                AnalyticsController.SendFacebookFriendsInviteAnalytics(invitingFriendsList.Count);

                GameController.SharedInstance.viralityController.SendInvitation(invitingFriendsList);
                viralityPuzzleViewController.DeSelectAllFriendsCheckBox();
            }
        }

        #endregion SocialStreet

        #region LoadSaveState

        public Dictionary<string, string> GetUserState () {
            // Reads the stored values, not the in-memory fields, so changes made since the last
            // SaveState are not reported.
            Dictionary<string, string> userState = new Dictionary<string, string> () {
                ["ViralityPuzzlePiecesFound"]   = DatabaseManager.GetInt ("ViralityPuzzlePiecesFound",    0).ToString (),
                ["ViralityPuzzlePiecesClaimed"] = DatabaseManager.GetInt ("ViralityPuzzlePiecesClaimed",  0).ToString ()
            };

            return userState;
        }

        void LoadState() {
            puzzlePiecesFound = DatabaseManager.GetInt("ViralityPuzzlePiecesFound", 0);
            puzzlePiecesClaimed = DatabaseManager.GetInt("ViralityPuzzlePiecesClaimed", 0);
        }

        public void SaveState () {
            DatabaseManager.SetInt ("ViralityPuzzlePiecesFound", puzzlePiecesFound);
            DatabaseManager.SetInt ("ViralityPuzzlePiecesClaimed", puzzlePiecesClaimed);
        }

        #endregion LoadSaveState
    }
}
