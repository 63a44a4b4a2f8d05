/*
 * Shows a permit-shop notice popup with localized title, body and button text. When dismissed, it
 * removes its notification and closes this view. It then opens the permit-shop sub-tab under the
 * Build tab and records the permit shop as shown. OnOpen stores the model that the close path
 * removes. The forcePan flag on permitShopController is true only for the duration of the
 * OpenSubTab call.
 */
using UnityEngine;
using UnityEngine.UI;
using Velvomex.Renrevel.Notification;
using Velvomex.Renrevel.Game;
using Velvomex.Renrevel.Utils;

namespace Velvomex.Renrevel.Views
{
    public class PermitShopNotificatioView : BaseView
    {
        public Text bodyText;
        public Text btnText;
        public Text titleText;
        public Image icon;

        private GeneralNotificationModel nModel;

        public override void OnOpen(object viewObject)
        {
            // A viewObject of another type throws InvalidCastException here. A null viewObject
            // passes the cast and leaves nModel null.
            nModel = (GeneralNotificationModel)viewObject;

            bodyText.text = Language.Instance.GetText(LanguageConstants.PermitNotificationViewDesc);
            btnText.text = Language.Instance.GetText(LanguageConstants.PermitNotificationViewBtnText);
            titleText.text = Language.Instance.GetText(LanguageConstants.PermitNotificationViewTitle);
        }

        public override void OnClose()
        {
            // Closing the view runs the same dismissal steps as pressing the button.
            OnPressCloseBtn();
        }

        public void OnPressCloseBtn()
        {
            GameController.SharedInstance.notificationController.RemoveNotification(nModel);
            GameController.SharedInstance.viewController.RemoveView();
            // forcePan is raised just before the sub-tab opens, so code run inside OpenSubTab sees
            // it as true.
            GameController.SharedInstance.permitShopController.forcePan = true;

            GameController.SharedInstance.viewController.hudPanelViewController.tabViewController.OpenSubTab(HudView.PermitShopView, HUDTabButtons.Build, 0);
            // Resetting forcePan right after the call keeps later opens of the permit shop from
            // seeing it as true.
            GameController.SharedInstance.permitShopController.forcePan = false;
            GameController.SharedInstance.mapNotificationsController.PermitShopShown();
        }
    }
}
