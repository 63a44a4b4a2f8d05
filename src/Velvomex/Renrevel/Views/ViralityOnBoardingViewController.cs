/*
 * Runs the virality onboarding: a help-me dialog that scales in with fading thought bubbles, then
 * a three-panel story that slides in panel by panel, and finally hands control back to the
 * virality controller. OnOpen shows the dialog only while the persisted ViralitySeenTheStory flag
 * is false. HelpButtonClicked calls LoadStory, which sets that flag and starts the panels.
 * storyIndex and storyCoroutine are shared by NextStory and NextStoryCoroutine, so panels advance
 * either on a timer or on a tap. The last step closes the view and routes the player by
 * isSolvePuzzleUser.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;
using Velvomex.Renrevel.Utils;
using Velvomex.Renrevel.Game;
using Velvomex.Renrevel.Notification;
using Velvomex.Renrevel.Analytic;
using Velvomex.Renrevel.Database;

namespace Velvomex.Renrevel.Views {
    public class ViralityOnBoardingViewController : BaseView {

        public GameObject helpMeObject;

        public Text helpMeDescription;
        public Text helpMeButtonText;

        public Image thinkBubbleFirst;
        public Image thinkBubbleSecond;
        public Image thinkBubbleThird;

        public GameObject storyObject;
        public Image storyBg;

        public Transform story1Trans;
        public Transform story2Trans;
        public Transform story3Trans;

        /// <summary>
        /// Holds the running NextStoryCoroutine so NextStory can cancel a pending timed advance
        /// when the player taps first; without that, a tap followed by the timer would skip a
        /// panel.
        /// </summary>
        Coroutine storyCoroutine;

        public Button tapToNextButton;
        public bool isSolvePuzzleUser;

        public Text tabToContinue;

        /// <summary>
        /// Number of the panel on screen; ShowFirstStory runs while it is 1, and NextStory
        /// increments it before choosing panel 2, panel 3 or the end at 4.
        /// </summary>
        int storyIndex = 1;
        /// <summary>
        /// Seconds a panel stays after the tap button unlocks before it advances by itself, so each
        /// auto-advanced panel shows for about 1 + 4 = 5 seconds.
        /// </summary>
        int waitBetweenStories = 4;

        public override void OnOpen(object viewObject)
        {
            // Only a boxed bool changes the routing flag; null or any other type leaves
            // isSolvePuzzleUser as it was.
            if (viewObject != null && viewObject.GetType() == typeof(bool))
            {
                isSolvePuzzleUser = (bool)viewObject;
            }

            if (!DatabaseManager.GetBool("ViralitySeenTheStory", false))
            {
                StartCoroutine (ShowHelpMeDialog (0f));
            }
        }

        void LoadStory() {
            tapToNextButton.gameObject.SetActive(false);
            tabToContinue.text = Language.Instance.GetText(LanguageConstants.TapToContinueText);

            helpMeObject.SetActive(false);
            storyObject.SetActive(true);

            SoundController.PlayStoryBGSound ();
            // The story counts as seen as soon as it starts, so leaving partway through still
            // counts.
            DatabaseManager.SetBool("ViralitySeenTheStory", true);

            // Parks the panels off screen at x = -800, 800 and -800 so each slides to x = 0 from
            // alternating sides; y is kept.
            story1Trans.localPosition = new Vector3(-800, story1Trans.localPosition.y, 0);
            story2Trans.localPosition = new Vector3(800, story2Trans.localPosition.y, 0);
            story3Trans.localPosition = new Vector3(-800, story3Trans.localPosition.y, 0);

            StartCoroutine(ActivateStoryCoroutine());
        }

        IEnumerator ActivateStoryCoroutine () {
            yield return new WaitForSeconds(0.2f);
            helpMeObject.SetActive(false);
            storyObject.SetActive(true);

            storyBg.DOFade(1f, 1f);

            yield return new WaitForSeconds(0.5f);

            ShowFirstStory();
        }

        /// <summary>
        /// Trace: from panel 1 a call moves storyIndex to 2 and shows panel 2, the next call shows
        /// panel 3, and at 4 the story ends and the help dialog is started with a one-second delay;
        /// further calls push the index past 4 and do nothing.
        /// </summary>
        public void NextStory () {
            storyIndex++;

            if (storyCoroutine != null) 
            {
                StopCoroutine(storyCoroutine);
            }

            if (storyIndex == 2) 
            {
                ShowSecondStory();
            } 
            else if (storyIndex == 3) 
            {
                ShowThirdStory();
            }
            else if (storyIndex == 4) 
            {
                EndStory();
                StartCoroutine (ShowHelpMeDialog (1f));
            }
        }

        /// <summary>
        /// Locks the tap button for one second after a panel appears; for panels 1 and 2 it then
        /// advances on its own after waitBetweenStories more seconds, while panel 3 waits for a
        /// tap.
        /// </summary>
        IEnumerator NextStoryCoroutine () {
            tapToNextButton.interactable = false;
            yield return new WaitForSeconds (1);

            tapToNextButton.interactable = true;

            if (storyIndex < 3) 
            {
                yield return new WaitForSeconds (waitBetweenStories);
                NextStory();
            }
        }

        void ShowFirstStory () {
            SoundController.PlayStorySwipeSound ();

            story1Trans.DOLocalMoveX(0, 0.34f).SetEase(Ease.OutSine);
            tapToNextButton.gameObject.SetActive(true);
            storyCoroutine = StartCoroutine (NextStoryCoroutine ());
        }

        void ShowSecondStory () {
            SoundController.PlayStorySwipeSound ();

            story2Trans.DOLocalMoveX(0, 0.34f).SetEase(Ease.OutSine);
            storyCoroutine = StartCoroutine (NextStoryCoroutine ());
        }

        void ShowThirdStory () {
            SoundController.PlayStorySwipeSound ();

            story3Trans.DOLocalMoveX(0, 0.34f).SetEase(Ease.OutSine);
            storyCoroutine = StartCoroutine (NextStoryCoroutine ());
        }

        void EndStory () {
            SoundController.Instance.PlayBGMusic ();

            story1Trans.DOLocalMoveX(-800, 0.3f).SetEase(Ease.Linear);
            story2Trans.DOLocalMoveX(800, 0.3f).SetEase(Ease.Linear);
            story3Trans.DOLocalMoveX(-800, 0.3f).SetEase(Ease.Linear);

            storyBg.DOFade(0, 0.5f);

            tabToContinue.gameObject.SetActive(false);
            StartCoroutine (OpenRespectiveDialog());
        }

        /// <summary>
        /// The half-second wait lets the exit tweens play; the notification and view are removed
        /// before the controller opens the puzzle or kennel view.
        /// </summary>
        IEnumerator OpenRespectiveDialog () {
            yield return new WaitForSeconds(0.5f);
            OnPressCloseBtn();
            GameController.SharedInstance.viralityController.OnBoardViewButtonClicked(isSolvePuzzleUser);
        }

        IEnumerator ShowHelpMeDialog (float startDelay) {
            helpMeDescription.text = Language.Instance.GetText (LanguageConstants.ViralityHelpMeDescription);
            helpMeButtonText.text = Language.Instance.GetText (LanguageConstants.HelpMe);

            // Texts are set before the delay, which is 0 on open and 1 second after the story
            // ends.
            yield return new WaitForSeconds(startDelay);
            helpMeObject.transform.localScale = Vector3.zero;
            helpMeObject.SetActive(true);
            storyObject.SetActive(false);

            helpMeObject.transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack);

            // Timeline: the dialog scales up over 0.5 seconds, the first bubble fades in from 0.5
            // to 0.8, the second from 0.65 to 0.95 and the third from 0.8 to 1.0, so the bubble
            // fades overlap.
            DOTween.Sequence ().Append (helpMeObject.transform.DOScale (Vector3.one, 0.5f).SetEase (Ease.OutBack))
                                .Append (thinkBubbleFirst.DOFade (1, 0.3f))
                                .Insert (0.65f, thinkBubbleSecond.DOFade (1, 0.3f))
                                .Insert (0.8f, thinkBubbleThird.DOFade (1, 0.2f))
                                .Play ();
        }

        /// <summary>
        /// Sets the IsUserTakenToKennel flag, which
        /// ViralityController.CheckLevelProgressionPercentage reads, before starting the story.
        /// </summary>
        public void HelpButtonClicked () {
            AnalyticsController.SendDuffyUIEngagementAnalytics(GameController.SharedInstance.levelProgressionController.WoolLevel);
            DatabaseManager.SetBool("IsUserTakenToKennel", true);
            LoadStory();
        }

        public void OnPressCloseBtn()
        {
           GameController.SharedInstance.notificationController.RemoveNotification(NotificationType.ViralityOnBoardingNotification);
           GameController.SharedInstance.viewController.RemoveView();
        }

        public override void OnClose()
        {
        }
    }
}
