/*
 * Drives the virality puzzle screen, where the player collects puzzle pieces and can unlock a pet.
 * It has two main panels: the picture panel shows claimed pieces and either a Facebook login
 * prompt or a "find more pieces" prompt, and the friend panel holds two tables, one for invitable
 * friends and one for friends who already play. OnOpen and the login event both run LoadData,
 * which shows claimed pieces and, when the user opened the view, claims and animates new pieces
 * one after another until none are pending or the unlock button appears. The class is the data
 * source for both tables, and the isInvitableTabSelected flag decides which row map and cell
 * builder a table reload uses.
 */
using System.Collections.Generic;
using DG.Tweening;
using Velvomex.Renrevel.Analytic;
using Velvomex.Renrevel.Game;
using Velvomex.Renrevel.NSSocial;
using Velvomex.Renrevel.Utils;
using Velvomex.Renrevel.Virality;
using Tacticsoft;
using UnityEngine;
using UnityEngine.UI;

namespace Velvomex.Renrevel.Views
{
    public class ViralityPuzzleViewController : BaseView, ITableViewDataSource
    {
        //Find more pieces UI
        public GameObject facebookLogin;
        public GameObject findMorePieces;
        /// <summary>
        /// Piece objects in claim order: index i is shown once more than i pieces are claimed, and
        /// the newest claimed piece is at index PuzzlePiecesClaimed - 1.
        /// </summary>
        public GameObject[] piecesList;
        public Text morePiecesDes;
        public Text findMorePiecesBtnText;
        public Text remaningPieces;
        public Text remaningPiecesDes;
        public Text facebookLoginTitle;
        public Text facebookLoginDes;
        public Text facebookLoginCaption;
        public Text facebookLoginBtnText;
        public Text invitableTabHeader;
        public Text friendsTabHeader;
        public Image invitableTabButtonBG;
        public Image friendsTabButtonBG;
        public Sprite selectedTabSprite;
        public Sprite normalTabSprite;
        public Image discoveredImage;
        public GameObject discoveredImageObject;

        private ViralityController viralityController;
        private ViralityPuzzleController viralityPuzzleController;
        /// <summary>
        /// Decides which row map GetNumberOfRowsForTableView and GetCellForRowInTableView use, so
        /// it must be set before either table reloads.
        /// </summary>
        private bool isInvitableTabSelected = true;
        /// <summary>
        /// Set from the OnOpen argument. When true, LoadData claims pending pieces with an
        /// animation; closing the tab resets it so a later login reload does not claim again.
        /// </summary>
        private bool isUserOpened;
        /// <summary>
        /// Set by FindMorePiecesClicked so that the next FacebookFriendsRecieved maps invitable
        /// friends once, then it is cleared.
        /// </summary>
        private bool findMoreClicked;

        //Friends UI
        public GameObject facebookFriendItem;
        public GameObject facebookPlayingFriendItem;
        public GameObject PicturePanelObject;
        public GameObject facebookFriendPanelObject;
        public TableView tableView;
        public TableView playingFriendsTableView;
        public GameObject selectAllFriends;
        public GameObject loadingFriends;
        public Text loadingText;

        /// <summary>
        /// Maps a table row to a friend ID in the enumeration order of facebookFriendsDict. It is
        /// built lazily, and null means it is not built yet.
        /// </summary>
        private Dictionary<int, string> friendsRowToIDDict;
        /// <summary>
        /// Same row-to-ID map, built from facebookPlayerFriendsDict for the playing friends table.
        /// </summary>
        private Dictionary<int, string> playingFriendsRowToIDDict;
        /// <summary>
        /// True while the friend panel is open. CloseButtonClicked uses it to go back to the
        /// picture panel instead of closing the whole tab.
        /// </summary>
        private bool isFriendsTabSelected;
        public Sprite silhouettePic;
        public GameObject invitableFriendsTab;
        public GameObject playingFriendsTab;
        public Transform pieceSpawnPosition;
        public Image pieceDarkBg;
        public Image pieceGlow;
        public ParticleSystem particles;
        public GameObject findMorePiecesButton;
        public Transform unlockPetButton;
        public Text unlockPetButtonText;
        public Button closeButton;
        public Image sendInvitationButtonImage;
        public Button sendInvitationButton;
        public Outline invitableTabOutline;
        public Outline playingTabOutline;

        [Header("Hire Dectective")]
        public GameObject hireDectectivePanel;
        public Text hireDectectiveButtonText;
        public Text hireDectectiveButtonPriceText;
        public Text hireDectectiveDescText;
        /// <summary>
        /// Cell references keyed by friend ID, filled each time a cell is set up, so selection
        /// changes can reach the visible tick of a friend.
        /// </summary>
        private Dictionary<string, FacebookFriendItemRefs> facebookFriendsItemsDict;
        private Dictionary<string, FacebookFriendItemRefs> facebookPlayingFriendsItemsDict;
        public Transform viralityView;

        /// <summary>
        /// Subscribes only while the view is enabled. The matching removal in OnDisable stops a
        /// hidden view from reloading when a login finishes.
        /// </summary>
        public void OnEnable()
        {
            SocialEvents.OnLoginCompleteEvent.AddListener(LoginFacebookSuccess);
        }

        public void OnDisable()
        {
            SocialEvents.OnLoginCompleteEvent.RemoveListener(LoginFacebookSuccess);
        }

        /// <summary>
        /// Runs after a Facebook login completes, so the picture panel switches from the login
        /// prompt to the find-more prompt and can claim pieces.
        /// </summary>
        public void LoginFacebookSuccess()
        {
            LoadData();
        }

        /// <summary>
        /// Stores this view on the puzzle controller so it holds a reference back to it. viewObject
        /// is cast to bool; if it is null, isUserOpened keeps its previous value. Static texts and
        /// the detective price are filled before LoadData.
        /// </summary>
        public override void OnOpen(object viewObject)
        {
            viralityController = GameController.SharedInstance.viralityController;
            viralityPuzzleController = viralityController.viralityPuzzleController;
            viralityPuzzleController.viralityPuzzleViewController = this;
            if (viewObject != null)
            {
                isUserOpened = (bool)viewObject;
            }
            findMoreClicked = false;
            invitableTabHeader.text = Language.Instance.GetText(LanguageConstants.InviteFriends);
            friendsTabHeader.text = Language.Instance.GetText(LanguageConstants.FriendsPlaying);
            hireDectectiveButtonText.text = Language.Instance.GetText(LanguageConstants.HireDetective);
            hireDectectiveDescText.text = Language.Instance.GetText(LanguageConstants.HireDetectiveDescription);
            hireDectectiveButtonPriceText.text = viralityController.GetPetPrice().ToString();

            LoadData();
        }

        /// <summary>
        /// Scales the virality view from four times its size down to normal over 0.4 seconds, at
        /// linear speed.
        /// </summary>
        private void StartAnimation() 
        {
            viralityView.localScale = Vector3.one * 4f;
            DOTween.Sequence().Append(viralityView.DOScale(Vector3.one, 0.4f).SetEase(Ease.Linear)).Play();
        }

        /// <summary>
        /// Reads the real active state of the invitable tab object instead of
        /// isInvitableTabSelected, so the outline and sprite follow whichever tab is visible.
        /// </summary>
        private void UpdateTabButtonsState()
        {
            bool isInvitableTabButtonSelected = invitableFriendsTab.activeInHierarchy;
            if (isInvitableTabButtonSelected)
            {
                invitableTabOutline.enabled = true;
                playingTabOutline.enabled = false;
                invitableTabButtonBG.sprite = selectedTabSprite;
                friendsTabButtonBG.sprite = normalTabSprite;
            }
            else
            {
                invitableTabOutline.enabled = false;
                playingTabOutline.enabled = true;
                invitableTabButtonBG.sprite = normalTabSprite;
                friendsTabButtonBG.sprite = selectedTabSprite;
            }
        }

        /// <summary>
        /// Always resets to the picture panel. The hire detective panel shows only while
        /// TotalPuzzlePieces is below MaxPuzzlePiecesToFind.
        /// </summary>
        private void LoadData()
        {
            PicturePanelObject.SetActive(true);
            facebookFriendPanelObject.SetActive(false);
            hireDectectivePanel.SetActive(viralityPuzzleController.TotalPuzzlePieces < viralityPuzzleController.MaxPuzzlePiecesToFind);
            loadingText.text = Language.Instance.GetText(LanguageConstants.Loading) + "...";

            LoadClaimedPieces();
            bool isFacebookConnected = FacebookController.Instance.IsFacebookLoggedIn;

            // Without a login, only the connect prompt shows and no pieces are claimed.
            if (!isFacebookConnected)
            {
                facebookLogin.SetActive(true);
                findMorePieces.SetActive(false);
                facebookLoginTitle.text = Language.Instance.GetText(LanguageConstants.FacebookConnectTitle);
                facebookLoginDes.text = Language.Instance.GetText(LanguageConstants.FacebookConnectDes);
                facebookLoginCaption.text = Language.Instance.GetText(LanguageConstants.FacebookConnectCaption);
                facebookLoginBtnText.text = Language.Instance.GetText(LanguageConstants.Login);
            }
            else
            {
                facebookLogin.SetActive(false);
                findMorePieces.SetActive(true);
                morePiecesDes.text = Language.Instance.GetText(LanguageConstants.ViralityFindMorePieceDes);
                findMorePiecesBtnText.text = Language.Instance.GetText(LanguageConstants.FindMorePiece);
                // With Max 5 and 2 claimed, the description is formatted with 3 and the counter
                // reads "2/5".
                remaningPiecesDes.text = string.Format(Language.Instance.GetText(LanguageConstants.ViralityPuzzleRemainingDes), (viralityPuzzleController.MaxPuzzlePiecesToFind - viralityPuzzleController.PuzzlePiecesClaimed));
                remaningPieces.text = viralityPuzzleController.PuzzlePiecesClaimed + "/" + viralityPuzzleController.MaxPuzzlePiecesToFind;

                // Only a user-opened view starts claiming, after a 0.4 second delay.
                if (isUserOpened)
                {
                    CheckFoundNewPiece(0.4f);
                }
            }
        }

        /// <summary>
        /// Only turns pieces on. With 0 claimed nothing changes, and pieces beyond the claimed
        /// count keep whatever active state they already have.
        /// </summary>
        private void LoadClaimedPieces()
        {
            int index = 0;
            if (viralityPuzzleController.PuzzlePiecesClaimed > 0)
            {
                for (index = 0; index < piecesList.Length; index++)
                {

                    if (index < viralityPuzzleController.PuzzlePiecesClaimed)
                    {
                        piecesList[index].SetActive(true);
                    }
                    else
                        continue;
                }
            }
        }

        /// <summary>
        /// Switches to the friend panel with the loading indicator on. Each table is mapped only if
        /// its source dictionary already exists; if it does not, the FacebookFriendsRecieved and
        /// FacebookPlayingFriendsRecieved callbacks map it when the data arrives.
        /// </summary>
        private void LoadFacebookFriendData()
        {
            PicturePanelObject.SetActive(false);
            facebookFriendPanelObject.SetActive(true);
            loadingFriends.SetActive(true);

            if (facebookFriendsItemsDict == null)
            {
                facebookFriendsItemsDict = new Dictionary<string, FacebookFriendItemRefs>();
            }

            if (facebookPlayingFriendsItemsDict == null)
            {
                facebookPlayingFriendsItemsDict = new Dictionary<string, FacebookFriendItemRefs>();
            }

            if (viralityController.facebookFriendsDict != null)
            {
                MapInvitableFriendsData();
            }

            if (viralityController.facebookPlayerFriendsDict != null)
            {
                MapPlayingFriendsData();
            }
        }

        public override void OnClose()
        {
        }

        #region User Interactions

        /// <summary>
        /// Changes tabs only on a real switch, which reloads that table. The button look is
        /// refreshed either way.
        /// </summary>
        public void InvitableFriendsTabClicked()
        {
            if (!isInvitableTabSelected)
            {
                invitableFriendsTab.SetActive(true);
                playingFriendsTab.SetActive(false);
                isInvitableTabSelected = true;
                ReloadInvitableFriendsTable();
            }
            UpdateTabButtonsState();
        }

        public void PlayingFriendsTabClicked()
        {
            if (isInvitableTabSelected)
            {
                invitableFriendsTab.SetActive(false);
                playingFriendsTab.SetActive(true);
                isInvitableTabSelected = false;
                ReloadPlayingFriendTable();
            }
            UpdateTabButtonsState();
        }

        /// <summary>
        /// Works as a two-level back button: from the friend panel it returns to the picture panel,
        /// otherwise it closes the tab panel and clears isUserOpened.
        /// </summary>
        public void CloseButtonClicked()
        {
            if (isFriendsTabSelected)
            {
                isFriendsTabSelected = false;
                PicturePanelObject.SetActive(true);
                facebookFriendPanelObject.SetActive(false);
                loadingFriends.SetActive(false);
            }
            else
            {
                isUserOpened = false;
                GameController.SharedInstance.CloseTabPanel();
            }
            UpdateTabButtonsState();
        }

        public void FacebookLoginClicked()
        {
            FacebookController.Instance.LogIn();
        }

        /// <summary>
        /// Does nothing without a Facebook login. Otherwise it opens the friend panel and marks
        /// that friend data is wanted.
        /// </summary>
        public void FindMorePiecesClicked()
        {
            if (!FacebookController.Instance.IsFacebookLoggedIn)
                return;

            isFriendsTabSelected = true;
            findMoreClicked = true;
            LoadFacebookFriendData();
            UpdateTabButtonsState();
        }

        /// <summary>
        /// Maps invitable friends only if the friend panel was requested through find more, then
        /// refreshes the detective panel for the current piece totals.
        /// </summary>
        public void FacebookFriendsRecieved()
        {
            if (findMoreClicked)
            {
                findMoreClicked = false;
                MapInvitableFriendsData();
            }
            hireDectectivePanel.SetActive(viralityPuzzleController.TotalPuzzlePieces < viralityPuzzleController.MaxPuzzlePiecesToFind);
        }

        public void FacebookPlayingFriendsRecieved()
        {
            MapPlayingFriendsData();
            hireDectectivePanel.SetActive(viralityPuzzleController.TotalPuzzlePieces < viralityPuzzleController.MaxPuzzlePiecesToFind);
        }

        /// <summary>
        /// Hides loading. If the row map already exists it is kept as it is; a reload of the
        /// selected invitable tab rebuilds it anyway.
        /// </summary>
        private void MapInvitableFriendsData()
        {
            loadingFriends.SetActive(false);
            MapFriendsRowToIDDict();

            if (isInvitableTabSelected)
            {
                ReloadInvitableFriendsTable();
            }
        }

        public void DeSelectAllFriendsCheckBox()
        {
            selectAllFriends.SetActive(false);
        }

        /// <summary>
        /// Clears the map first, because MapFriendsRowToIDDict returns early while a map exists.
        /// Without this, rows would keep the old friend order and count.
        /// </summary>
        public void ReloadInvitableFriendsTable()
        {
            friendsRowToIDDict = null;
            MapFriendsRowToIDDict();
            tableView.dataSource = this;
            tableView.ReloadData();
        }

        private void MapPlayingFriendsData()
        {
            // The map builder returns early while the map exists, so it is cleared here to pick up
            // the current friends playing.
            playingFriendsRowToIDDict = null;
            MapPlayingFriendsRowToIDDict();
            if (!isInvitableTabSelected)
            {
                ReloadPlayingFriendTable();
            }
        }

        /// <summary>
        /// Sets this as data source again before reloading, because row counts and cells depend on
        /// isInvitableTabSelected.
        /// </summary>
        private void ReloadPlayingFriendTable()
        {
            playingFriendsTableView.dataSource = this;
            playingFriendsTableView.ReloadData();
        }

        #endregion

        #region Puzzle Piece find

        /// <summary>
        /// Claims at most one piece per call, and only while fewer pieces are claimed than
        /// TotalPuzzlePieces. The found-piece notification is removed even when nothing is claimed.
        /// </summary>
        private void CheckFoundNewPiece(float animationStartDelay, bool playHireAnimation = false)
        {
            if (viralityPuzzleController.PuzzlePiecesClaimed < viralityPuzzleController.TotalPuzzlePieces)
            {
                // Counter texts are refreshed after the claim, so they already include the new
                // piece.
                viralityPuzzleController.ClaimPuzzlePiece();
                remaningPiecesDes.text = string.Format(Language.Instance.GetText(LanguageConstants.ViralityPuzzleRemainingDes), (viralityPuzzleController.MaxPuzzlePiecesToFind - viralityPuzzleController.PuzzlePiecesClaimed));
                remaningPieces.text = viralityPuzzleController.PuzzlePiecesClaimed + "/" + viralityPuzzleController.MaxPuzzlePiecesToFind;
                FoundPieceAnimation(animationStartDelay, playHireAnimation);
            }
            GameController.SharedInstance.notificationController.RemoveNotification(NotificationType.PuzzlePieceFoundNotification);
        }

        /// <summary>
        /// Sends analytics with the new claimed count and animates the piece at index count - 1.
        /// For example, a count of 3 animates piecesList[2]. The piece starts at the spawn point at
        /// zero scale and flies to its layout position, which is read first and saved.
        /// </summary>
        private void FoundPieceAnimation(float animationStartDelay, bool playHireAnimation = false)
        {
            AnalyticsController.SendPieceFoundAnalytics(viralityPuzzleController.PuzzlePiecesClaimed);
            Transform newPiece = piecesList[viralityPuzzleController.PuzzlePiecesClaimed - 1].transform;
            Vector3 endPosition = newPiece.localPosition;
            pieceGlow.transform.localPosition = endPosition;

            newPiece.transform.localPosition = pieceSpawnPosition.localPosition;
            newPiece.transform.localScale = Vector3.zero;
            // Particles are held at z -65, here and while they follow the piece.
            particles.gameObject.transform.localPosition = new Vector3(pieceSpawnPosition.localPosition.x, pieceSpawnPosition.localPosition.y, -65);
            newPiece.gameObject.SetActive(true);

            // Timeline: wait for the delay and play the release sound, wait 0.35 s and play the
            // place sound, emit stars, flip X to -0.4, then over 0.5 s grow to 1.15 while moving
            // home, with the dark background fading to 0.7. After 0.2 s the piece settles to scale
            // 1, the glow pulses to 0.7 and back, and the background fades out.
            Sequence mySequence = DOTween.Sequence();
            mySequence
                .AppendInterval(animationStartDelay)
                .InsertCallback(animationStartDelay, SoundController.PlayPuzzlePieceReleaseSound)
                .AppendInterval(0.35f)                
                .InsertCallback(animationStartDelay + 0.35f, SoundController.PlayPuzzlePiecePlaceSound)
                .AppendCallback(EmitStarParticle)
                .Append(newPiece.DOScaleX(-0.4f, 0.01f).SetEase(Ease.Linear))
                .Append(newPiece.DOScale(Vector3.one * 1.15f, 0.5f).SetEase(Ease.Linear))
                .Join(pieceDarkBg.DOFade(0.7f, 0.2f))
                .Join(newPiece.DOLocalMove(endPosition, 0.5f).SetEase(Ease.Linear))
                .Join(particles.gameObject.transform.DOLocalMove(new Vector3(endPosition.x, endPosition.y, -65), 0.5f).SetEase(Ease.Linear))
                .AppendInterval(0.2f)
                .Append(newPiece.DOScale(Vector3.one, 0.2f).SetEase(Ease.Linear))
                .Join(pieceGlow.DOFade(0.7f, 0.15f).SetLoops(2, LoopType.Yoyo))
                .Join(pieceDarkBg.DOFade(0, 0.15f));

            // Chains to the next piece only after the second or a later piece, or after hiring a
            // detective. A first piece found by invitation stops here, so no unlock check happens
            // for it.
            if (viralityPuzzleController.PuzzlePiecesClaimed > 1 || playHireAnimation)
            {
                mySequence.AppendCallback(CheckNextPiece);
            }

            mySequence.Play();
        }

        private void EmitStarParticle()
        {
            particles.Play();
        }

        /// <summary>
        /// Shows the unlock button once the claimed count reaches Max. Otherwise it claims the next
        /// pending piece at once; the chain ends when CheckFoundNewPiece has nothing left to claim.
        /// </summary>
        private void CheckNextPiece()
        {
            if (viralityPuzzleController.PuzzlePiecesClaimed >= viralityPuzzleController.MaxPuzzlePiecesToFind)
            {
                // After 0.4 s the button is set up and then grows to 0.8 scale over 0.3 s with an
                // overshoot ease.
                DOTween.Sequence()
                    .AppendInterval(0.4f)
                    .AppendCallback(ShowUnlockPetButton)
                    .Append(unlockPetButton.DOScale(Vector3.one * 0.8f, 0.3f).SetEase(Ease.OutBack))
                    .Play();
            }
            else
            {
                CheckFoundNewPiece(0f);
            }
        }

        /// <summary>
        /// Turns close off and hides find-more and detective, so Unlock is the only way out of the
        /// screen.
        /// </summary>
        private void ShowUnlockPetButton()
        {
            unlockPetButtonText.text = Language.Instance.GetText(LanguageConstants.Unlock);
            morePiecesDes.text = Language.Instance.GetText(LanguageConstants.ViralityUnlockPet);
            remaningPiecesDes.gameObject.SetActive(false);
            unlockPetButton.gameObject.SetActive(true);
            findMorePiecesButton.SetActive(false);
            hireDectectivePanel.SetActive(false);
            closeButton.interactable = false;
        }

        /// <summary>
        /// Leaves the current panel or tab through the close logic, then unlocks the pet and shows
        /// the share notification.
        /// </summary>
        public void UnlockPetButtonClicked()
        {
            CloseButtonClicked();
            ShowShareUnlockedPetView();
        }

        /// <summary>
        /// Does nothing once TotalPuzzlePieces has reached Max. Pieces are granted only if
        /// PurchasePet returns true. playHireAnimation keeps the claim chain going even when the
        /// first claimed piece is the one just granted.
        /// </summary>
        public void HireDetectiveClicked()
        {
            if (viralityPuzzleController.TotalPuzzlePieces >= viralityPuzzleController.MaxPuzzlePiecesToFind)
                return;

            if (viralityController.PurchasePet())
            {
                viralityPuzzleController.AllPiecesFoundFromDetective();
                CheckFoundNewPiece(0f, true);
                facebookLogin.SetActive(false);
                findMorePieces.SetActive(true);
            }
        }

        /// <summary>
        /// The share notification is created 8 units above the origin and appears with a bounce
        /// transition.
        /// </summary>
        public void ShowShareUnlockedPetView()
        {
            SoundController.PlayPuzzleCompletedSound();
            viralityController.UnlockPet();
            GameController.SharedInstance.viewController.CreateNotificationView(
                ViewController.GetNotificationViewModel(NotificationViewType.ShareUnlockedNewPet, null, Vector3.up * 8f, ViewTransition.BounceView));
        }

        #endregion

        /// <summary>
        /// Fills a cell from the model found by the cell's ID, showing the silhouette when there is
        /// no profile picture. The tick comes from the model, so select-all also reaches cells
        /// built later. The cell is then stored under its ID for SelectFacebookFriend.
        /// </summary>
        private void UpdateFacebookFriendItem(FacebookFriendItemRefs friendItemRefs)
        {
            FacebookFriendsModel friendModel = viralityController.facebookFriendsDict.GetValue(friendItemRefs.ID);
            friendItemRefs.friendName.text = friendModel.FriendName;
            friendItemRefs.friendDescription.text = friendModel.FriendDescription;
            friendItemRefs.ID = friendModel.ID;
            friendItemRefs.selectTick.SetActive(friendModel.isFriendSelected);
            if (friendModel.FriendProfilePic != null)
            {
                friendItemRefs.friendProfilePic.sprite = friendModel.FriendProfilePic;
            }
            else
            {
                friendItemRefs.friendProfilePic.sprite = silhouettePic;
            }
            facebookFriendsItemsDict[friendItemRefs.ID] = friendItemRefs;
        }

        /// <summary>
        /// Same as the invitable cell update but with no selection tick, because playing friends
        /// are not selected for invitations.
        /// </summary>
        private void UpdateFacebookPlayingFriendItem(FacebookFriendItemRefs friendItemRefs)
        {
            FacebookFriendsModel friendModel = viralityController.facebookPlayerFriendsDict.GetValue(friendItemRefs.ID);
            friendItemRefs.friendName.text = friendModel.FriendName;
            friendItemRefs.friendDescription.text = friendModel.FriendDescription;
            friendItemRefs.ID = friendModel.ID;
            if (friendModel.FriendProfilePic != null)
            {
                friendItemRefs.friendProfilePic.sprite = friendModel.FriendProfilePic;
            }
            else
            {
                friendItemRefs.friendProfilePic.sprite = silhouettePic;
            }
            facebookPlayingFriendsItemsDict[friendItemRefs.ID] = friendItemRefs;
        }

        /// <summary>
        /// Reuses a pooled cell with the prefab's reuse identifier when the table has one, and
        /// otherwise makes a new active copy of the prefab. The ID must be set before the update,
        /// because the model lookup uses it.
        /// </summary>
        private FacebookFriendItemRefs GetObjectForInvitableFriends(TableView tableView, int row)
        {
            string ID = friendsRowToIDDict.GetValue(row);
            FacebookFriendItemRefs tableItemPrefab = facebookFriendItem.GetComponent<FacebookFriendItemRefs>();
            FacebookFriendItemRefs friendItemRefs = tableView.GetReusableCell(tableItemPrefab.reuseIdentifier) as FacebookFriendItemRefs;
            if (friendItemRefs == null)
            {
                GameObject parentItem = Instantiate(tableItemPrefab.gameObject);
                parentItem.SetActive(true);
                friendItemRefs = parentItem.GetComponent<FacebookFriendItemRefs>();
            }
            friendItemRefs.ID = ID;
            UpdateFacebookFriendItem(friendItemRefs);
            return friendItemRefs;
        }

        /// <summary>
        /// Same as the invitable builder but with the playing friend prefab, and it always pools
        /// from playingFriendsTableView.
        /// </summary>
        private FacebookFriendItemRefs GetObjectForPlayingFriends(TableView tableView, int row)
        {


            string ID = playingFriendsRowToIDDict.GetValue(row);
            FacebookFriendItemRefs tableItemPrefab = facebookPlayingFriendItem.GetComponent<FacebookFriendItemRefs>();
            FacebookFriendItemRefs friendItemRefs = playingFriendsTableView.GetReusableCell(tableItemPrefab.reuseIdentifier) as FacebookFriendItemRefs;
            if (friendItemRefs == null)
            {
                GameObject parentItem = Instantiate(tableItemPrefab.gameObject);
                parentItem.SetActive(true);
                friendItemRefs = parentItem.GetComponent<FacebookFriendItemRefs>();
            }
            friendItemRefs.ID = ID;
            UpdateFacebookPlayingFriendItem(friendItemRefs);
            return friendItemRefs;
        }

        /// <summary>
        /// Flips the tick and the model selection, using the tick's current state as the source.
        /// Needs a cell already stored for this ID. It then checks every friend so the send button
        /// is enabled only while at least one friend is selected.
        /// </summary>
        public void SelectFacebookFriend(FacebookFriendsModel facebookModel)
        {
            if (viralityController.facebookFriendsDict == null) return;
            FacebookFriendItemRefs facebookFriendRefs = facebookFriendsItemsDict.GetValue(facebookModel.ID);
            bool isActive = facebookFriendRefs.selectTick.activeSelf;
            facebookFriendRefs.selectTick.SetActive(!isActive);
            facebookModel.isFriendSelected = !isActive;

            //Check if some friend is selected
            bool isSelection = false;
            foreach (KeyValuePair<string, FacebookFriendsModel> entry in viralityController.facebookFriendsDict)
            {
                if (entry.Value.isFriendSelected)
                {
                    isSelection = true;
                    break;
                }
            }

            if (!isSelection)
            {
                sendInvitationButton.interactable = false;
                sendInvitationButtonImage.color = Color.gray;
            }
            else
            {
                sendInvitationButton.interactable = true;
                sendInvitationButtonImage.color = ColorConstants.darkGreen;
            }
        }

        /// <summary>
        /// The select-all tick holds the current state: if it is on, everything is deselected and
        /// send is disabled, otherwise everything is selected. Every model is updated, but only
        /// ticks of cells already built are changed.
        /// </summary>
        public void SelectAllFacebookFriends()
        {
            if (viralityController.facebookFriendsDict == null) return;
            bool isActive = selectAllFriends.activeSelf;
            if (isActive)
            {
                sendInvitationButton.interactable = false;
                sendInvitationButtonImage.color = Color.gray;
            }
            else
            {
                sendInvitationButton.interactable = true;
                sendInvitationButtonImage.color = ColorConstants.darkGreen;
            }
            selectAllFriends.SetActive(!isActive);

            foreach (KeyValuePair<string, FacebookFriendsModel> entry in viralityController.facebookFriendsDict)
            {
                entry.Value.isFriendSelected = !isActive;
                if (facebookFriendsItemsDict.ContainsKey(entry.Key))
                {
                    FacebookFriendItemRefs facebookFriendRefs =
                        facebookFriendsItemsDict.GetValue(entry.Key);
                    facebookFriendRefs.selectTick.SetActive(!isActive);
                }
            }
        }

        public void SendInvitationClicked()
        {
            viralityPuzzleController.SendInvitation();
        }

        /// <summary>
        /// Builds once. Rows are numbered 0, 1, 2 in dictionary enumeration order, and
        /// facebookFriendsDict must not be null here.
        /// </summary>
        private void MapFriendsRowToIDDict()
        {
            if (friendsRowToIDDict != null) return;

            friendsRowToIDDict = new Dictionary<int, string>();
            int row = 0;
            foreach (KeyValuePair<string, FacebookFriendsModel> entry in viralityController.facebookFriendsDict)
            {
                friendsRowToIDDict[row] = entry.Key;
                row++;
            }
        }

        /// <summary>
        /// Same lazy build from facebookPlayerFriendsDict, which must not be null.
        /// </summary>
        private void MapPlayingFriendsRowToIDDict()
        {
            if (playingFriendsRowToIDDict != null) return;

            playingFriendsRowToIDDict = new Dictionary<int, string>();
            int row = 0;
            foreach (KeyValuePair<string, FacebookFriendsModel> entry in viralityController.facebookPlayerFriendsDict)
            {
                playingFriendsRowToIDDict[row] = entry.Key;
                row++;
            }
        }

        #region Buy invites

        /// <summary>
        /// Reports 0 rows while the row map for the selected tab is not built yet, so an early
        /// reload shows an empty table.
        /// </summary>
        public int GetNumberOfRowsForTableView(TableView tableView)
        {
            if (isInvitableTabSelected)
            {
                return friendsRowToIDDict == null ? 0 : friendsRowToIDDict.Count;
            }
            else
            {
                return playingFriendsRowToIDDict == null ? 0 : playingFriendsRowToIDDict.Count;
            }
        }

        /// <summary>
        /// Both tables use the height of the invitable friend prefab for every row.
        /// </summary>
        public float GetHeightForRowInTableView(TableView tableView, int row)
        {
            RectTransform rectTransform = facebookFriendItem.transform as RectTransform;
            return rectTransform.rect.height;
        }

        /// <summary>
        /// Picks the builder from the tab flag, not from the table that asks, so the flag must
        /// match the table being reloaded.
        /// </summary>
        public TableViewCell GetCellForRowInTableView(TableView tableView, int row)
        {
            if (isInvitableTabSelected)
            {
                return GetObjectForInvitableFriends(tableView, row);
            }
            else
            {
                return GetObjectForPlayingFriends(tableView, row);
            }
        }

        #endregion
    }
}
