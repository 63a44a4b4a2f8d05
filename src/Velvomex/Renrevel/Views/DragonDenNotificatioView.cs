/*
 * Shows a dragon-den notice popup with localized title, body and button text. When dismissed, it
 * removes its notification, closes the view, focuses the dog house and opens its view, then
 * records the den as shown. OnOpen stores the model that the close path later removes.
 */
using UnityEngine;
using UnityEngine.UI;
using Velvomex.Renrevel.Notification;
using Velvomex.Renrevel.Game;

namespace Velvomex.Renrevel.Views
{
    public class DragonDenNotificatioView : BaseView
    {
        public Text bodyText;
        public Text btnText;
        public Text titleText;

        private GeneralNotificationModel nModel;

        public override void OnOpen(object viewObject)
        {
            // A viewObject of another type throws InvalidCastException here. A null viewObject
            // passes the cast and leaves nModel null.
            nModel = (GeneralNotificationModel)viewObject;

            bodyText.text = Language.Instance.GetText(LanguageConstants.DragonNotificationViewDesc);
            btnText.text = Language.Instance.GetText(LanguageConstants.DragonNotificationViewBtnText);
            titleText.text = Language.Instance.GetText(LanguageConstants.DragonNotificationViewTitle);
        }

        public override void OnClose()
        {
            // Closing the view runs the same dismissal steps as pressing the button.
            OnPressCloseBtn();
        }

        public void OnPressCloseBtn()
        {
            // nModel comes from OnOpen, so OnOpen must run before this.
            GameController.SharedInstance.notificationController.RemoveNotification(nModel);
            GameController.SharedInstance.viewController.RemoveView();
			GameController.SharedInstance.dogHouseController.GetInFocusAndOpenView();
			GameController.SharedInstance.mapNotificationsController.DragonDenShown();
		}
    }
}
