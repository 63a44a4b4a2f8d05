using UnityEngine;
using Velvomex.Renrevel.Game;
using Velvomex.Renrevel.Notification;

namespace Velvomex.Renrevel.Views
{
    /// <summary>
    /// A view opened by ViewController with its model. A plain BaseView (a warning or a share
    /// dialog) closes itself, and the notice it was opened for, on OnClose.
    /// </summary>
    public class BaseView : MonoBehaviour
    {
        protected object model;

        public virtual void OnOpen(object viewObject)
        {
            model = viewObject;
        }

        public virtual void OnClose()
        {
            if (model is GeneralNotificationModel)
            {
                GameController.SharedInstance.notificationController.RemoveNotification((GeneralNotificationModel)model);
            }
            GameController.SharedInstance.viewController.RemoveView();
        }
    }
}
