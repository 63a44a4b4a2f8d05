/*
 * Shows how many puzzle pieces were found but not yet claimed, and plays a repeating shine and
 * edge-glow effect until the player presses the take-me-there button. OnOpen stores the
 * notification model, fills the texts and starts GlowAnimation, which replays itself every five
 * seconds through GlowAnimationCoroutine. TakeMeThereClicked stops that loop, removes the
 * notification and the view, and then asks the virality controller to open the puzzle.
 */
using UnityEngine;
using System.Collections;
using Velvomex.Renrevel.Virality;
using Velvomex.Renrevel.Game;
using Velvomex.Renrevel.Notification;
using UnityEngine.UI;
using DG.Tweening;

namespace Velvomex.Renrevel.Views {
    public class ViralityPuzzlePieceFoundViewController : BaseView {

        public Vector3 shineStartPosition;
        public Vector3 shineEndPosition;
        public Transform shineTransform;
        public Image edgeGlow;
        public Image edgeGlowSpot;
        private Coroutine animationCoroutine;

        PuzzlePieceFoundNotificationModel nModel;

        public Text pieceFoundDescription;
        public Text takeMeThereText;
        public Text piecesFoundText;

        public override void OnOpen (object viewObject) {
            // A view object of any other type makes this cast throw; the model is kept so the same
            // notification can be removed later.
            nModel = (PuzzlePieceFoundNotificationModel) viewObject;
            pieceFoundDescription.text = Language.Instance.GetText (LanguageConstants.ViralityPieceFoundDescription);
            takeMeThereText.text = Language.Instance.GetText (LanguageConstants.TakeMeThere);
            // Found minus claimed; for example, 4 found and 1 claimed shows 3.
            piecesFoundText.text = GameController.SharedInstance.viralityController.viralityPuzzleController.NewPiecesFound.ToString();

            GlowAnimation ();
        }

        IEnumerator GlowAnimationCoroutine () {
            yield return new WaitForSeconds (5);
            GlowAnimation ();
        }

        void GlowAnimation () {
            shineTransform.localPosition = shineStartPosition;
            // Each run idles for one second, moves the shine for 1.3 seconds, and at the 2-second
            // mark fades both glows in for 0.2 seconds and back out.
            DOTween.Sequence ().AppendInterval (1)
                               .Append (shineTransform.DOLocalMove (shineEndPosition, 1.3f))
                               .Insert (2, edgeGlow.DOFade (1, 0.2f).SetLoops (2, LoopType.Yoyo))
                               .Insert (2, edgeGlowSpot.DOFade (1, 0.2f).SetLoops (2, LoopType.Yoyo))
                               .Play();

            // Replacing the previous timer keeps only one five-second loop alive.
            if (animationCoroutine != null) 
            {
                StopCoroutine (animationCoroutine);
            }
            animationCoroutine = StartCoroutine (GlowAnimationCoroutine ());
        }

        public void TakeMeThereClicked () 
        {
            if (animationCoroutine != null) 
            {
                StopCoroutine (animationCoroutine);
            }

            GameController.SharedInstance.notificationController.RemoveNotification(nModel);
            GameController.SharedInstance.viewController.RemoveView ();
            GameController.SharedInstance.viralityController.NewPieceFoundNotificationViewButtonClicked();
        }

        public override void OnClose () {
        }
    }
}
