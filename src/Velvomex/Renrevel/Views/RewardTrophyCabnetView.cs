/*
 * Popup that shows a trophy reward from a notification and pays it out when claimed. OnOpen casts
 * the view object to a TrophyNotificationModel, records the trophy in the cabinet controller, then
 * fills the localized texts, reward amount, trophy sprite and currency icon. ClaimedButtonClicked
 * removes the notification, clears its saved flag, animates the reward and removes this view from
 * the info queue.
 */
using Velvomex.Renrevel.Game;
using Velvomex.Renrevel.InfoQueue;
using Velvomex.Renrevel.Utils;
using UnityEngine;
using UnityEngine.UI;

using Velvomex.Renrevel.Notification;
using Velvomex.Renrevel.Database;
namespace Velvomex.Renrevel.Views
{
    public class RewardTrophyCabnetView : BaseView
    {
        public Text Heading;
        public Text RewardText;
        public Text RewardPrice;
        public Text ClaimButtonText;

        public Image trophy, SpiritWool, GoldenWool;

        public string RewardType;
        TrophyNotificationModel nModel;
        /// <summary>
        /// The amount captured in OnOpen, so the claim animates the same value shown on screen.
        /// </summary>
        double rewardPriceInt = 0;


        private TrophyCabnetController trophyCabnetController;

        public override void OnOpen(object viewObject = null)
        {
            // Anything other than a TrophyNotificationModel throws InvalidCastException. A null
            // viewObject gets through the cast but fails on the next line.
            nModel = (TrophyNotificationModel)viewObject;

            trophyCabnetController = GameController.SharedInstance.isoController.trophyCabnet;

            trophyCabnetController.SetTrophyHistory(nModel.trophyType, nModel.woolLevel);
            Heading.text = Language.Instance.GetText(LanguageConstants.TrophyRewardHeading);

            RewardText.text = Language.Instance.GetText(LanguageConstants.Reward);

            ClaimButtonText.text = Language.Instance.GetText(LanguageConstants.TrophyRewardClaimText);

            rewardPriceInt = trophyCabnetController.OpenedTrophyReward;

            RewardPrice.text = Utility.ConvertToUIString(rewardPriceInt, false);

            trophy.sprite = GameController.SharedInstance.isoController.trophyCabnet.RewardedTrophySprite();

            // ClaimedButtonClicked repeats the same golden-wool check, so the icon shown matches
            // the currency paid.
            if (trophyCabnetController.IsRewardTypeGoldenWoolForWool(nModel.woolLevel))
            {
                SpiritWool.gameObject.SetActive(false);
                GoldenWool.gameObject.SetActive(true);
            }
            else
            {
                SpiritWool.gameObject.SetActive(true);
                GoldenWool.gameObject.SetActive(false);
            }

        }

        public void ClaimedButtonClicked()
        {
            GameController.SharedInstance.notificationController.RemoveNotification(nModel);

            // Clears the persisted flag stored under "trophyCabnetNotification" plus the
            // controller's OpenedTrophy.
            DatabaseManager.SetBool("trophyCabnetNotification" + trophyCabnetController.OpenedTrophy, false);

            if (trophyCabnetController.IsRewardTypeGoldenWoolForWool(nModel.woolLevel))
            {
                GameController.SharedInstance.viewController.rewardViewController.AnimateReward(rewardPriceInt, Velvomex.Renrevel.Utils.RewardType.GoldenWool);

            }
            else {

                GameController.SharedInstance.viewController.rewardViewController.AnimateReward(rewardPriceInt, Velvomex.Renrevel.Utils.RewardType.SpiritWool);
            }

            Close();
        }

        public void Close()
        {
            // Closing only removes the current entry from the info queue; OnClose does no cleanup.
            GameController.SharedInstance.infoController.RemoveCurrentFromQueue();

        }

        public override void OnClose()
        {
        }
    }

}
