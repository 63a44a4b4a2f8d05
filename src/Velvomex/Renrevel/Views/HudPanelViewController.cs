/*
 * Sets up the HUD's rewarded-ad icon, including its multiplier and m:ss countdown texts, whether
 * its button can be pressed, and the first-time hint, and it passes a click on the icon to the
 * game's interstitial controller. ShowInterstitialAdNotification is the only method here that
 * makes the button pressable again after StartInterstitialTimer. HideInterstitialAdNotification
 * hides the hint along with the icon.
 */
using UnityEngine;
using UnityEngine.UI;
using Velvomex.Renrevel.Game;

namespace Velvomex.Renrevel.Views
{
    /// <summary>
    /// The HUD panel: the rewarded-ad icon with its multiplier, timer and first-time hint, and the
    /// tab panel.
    /// </summary>
    public class HudPanelViewController : MonoBehaviour
    {
        public TabViewController tabViewController;

        public GameObject interstitialAdIcon;
        public Button interstitialAdButton;
        public GameObject interstitialTutorial;
        public Text interstitialMultiplierText;
        public Text interstitialTimerText;

        #region Rewarded Ad

        public void ShowInterstitialAdNotification(int multiplier, int duration)
        {
            interstitialMultiplierText.text = "x" + multiplier;
            // The timer text starts at the full duration, so 300 seconds shows 5:00.
            UpdateInterstitialTimer(duration);
            interstitialAdButton.interactable = true;
            interstitialAdIcon.SetActive(true);
        }

        public void HideInterstitialAdNotification()
        {
            interstitialAdIcon.SetActive(false);
            interstitialTutorial.SetActive(false);
        }

        public void EnableInterstitialTutorial()
        {
            interstitialTutorial.SetActive(true);
        }

        public void DisableInterstitialTutorial()
        {
            interstitialTutorial.SetActive(false);
        }

        /// <summary>
        /// While the reward runs the icon shows the time left and cannot be pressed.
        /// </summary>
        public void StartInterstitialTimer()
        {
            interstitialAdButton.interactable = false;
        }

        public void UpdateInterstitialTimer(double seconds)
        {
            int s = (int)seconds;
            // Minutes, then seconds padded to two digits; the fraction is cut off, so 125.7
            // seconds gives s = 125 and the text 2:05.
            interstitialTimerText.text = string.Format("{0}:{1:00}", s / 60, s % 60);
        }

        public void OnInterstitialAdIconClicked()
        {
            GameController.SharedInstance.interstitialController.ShowRewardedInterstitialAd();
        }

        #endregion
    }
}
