/*
 * Collects HUD notices from two game events, from public add calls, and from the news van and
 * trophy cabinet, then turns a clicked notice into a view. The event handlers follow the enabled
 * state, so notices raised by those events while the component is disabled are lost.
 * OnNotificationClicked maps the notice type to a notification view whose model is the notice
 * itself. The trophy type opens the cabinet's HUD panel instead.
 */
using System.Collections.Generic;
using UnityEngine;
using Velvomex.Renrevel.Events;
using Velvomex.Renrevel.Game;
using Velvomex.Renrevel.Utils;
using Velvomex.Renrevel.Views;

namespace Velvomex.Renrevel.Notification
{
    /// <summary>
    /// Keeps the HUD notices; the player opens one from the HUD (OnNotificationClicked), which
    /// opens its view with the notice as the model. A notice type other than news and trophy is
    /// kept once, however often it is raised.
    /// </summary>
    public class NotificationController : MonoBehaviour
    {
        public List<GeneralNotificationModel> notifications = new List<GeneralNotificationModel>();

        void OnEnable()
        {
            EventManager.FireViralityOnBoardingNotification += HandleViralityOnBoardingNotification;
            EventManager.FirePuzzlePieceFound += HandlePuzzlePieceFoundNotification;
        }

        void OnDisable()
        {
            EventManager.FireViralityOnBoardingNotification -= HandleViralityOnBoardingNotification;
            EventManager.FirePuzzlePieceFound -= HandlePuzzlePieceFoundNotification;
        }

        #region Add

        public void HandleDragonDenNotification()
        {
            AddOnce(new GeneralNotificationModel(NotificationType.DragonDenNotification));
        }

        public void HandlePermitShopNotification()
        {
            AddOnce(new GeneralNotificationModel(NotificationType.PermitShopNotification));
        }

        void HandleViralityOnBoardingNotification()
        {
            AddOnce(new GeneralNotificationModel(NotificationType.ViralityOnBoardingNotification));
        }

        void HandlePuzzlePieceFoundNotification()
        {
            // The subclass carries the PuzzlePieceFoundNotification type, so AddOnce matches it by
            // that type, not by its class.
            AddOnce(new PuzzlePieceFoundNotificationModel());
        }

        public void AddNewsNotification(int newsId)
        {
            // There is no type check, so each news van stay appends another notice, and only id
            // tells them apart.
            GeneralNotificationModel nModel = new GeneralNotificationModel(NotificationType.NewsNotification);
            nModel.id = newsId;
            notifications.Add(nModel);
        }

        public TrophyNotificationModel AddTrophyNotification(int trophyType, int woolLevel)
        {
            // Returned so UpdateSheepData can pass this same instance as the model of the queued
            // reward dialog.
            TrophyNotificationModel nModel = new TrophyNotificationModel(trophyType, woolLevel);
            notifications.Add(nModel);
            return nModel;
        }

        void AddOnce(GeneralNotificationModel nModel)
        {
            // Compares types only, so a later model of a type already listed is dropped even when
            // its fields differ.
            if (!notifications.Exists(n => n.notificationType == nModel.notificationType))
            {
                notifications.Add(nModel);
            }
        }

        #endregion

        public void RemoveNotification(GeneralNotificationModel nModel)
        {
            // Removes this instance only, because no model class overrides Equals; other notices
            // of the same type stay.
            notifications.Remove(nModel);
        }

        public void RemoveNotification(NotificationType notificationType)
        {
            // Clears every notice of the type at once, e.g. all stacked news notices.
            notifications.RemoveAll(n => n.notificationType == notificationType);
        }

        /// <summary>
        /// What a notice's HUD button calls. A trophy notice takes the player to the trophy
        /// cabinet, whose reward dialog waits in the info queue.
        /// </summary>
        public void OnNotificationClicked(GeneralNotificationModel nModel)
        {
            NotificationViewType viewType;
            switch (nModel.notificationType)
            {
                case NotificationType.DragonDenNotification: viewType = NotificationViewType.DragonDenNotificationView; break;
                case NotificationType.PermitShopNotification: viewType = NotificationViewType.PermitShopNotificationView; break;
                case NotificationType.ViralityOnBoardingNotification: viewType = NotificationViewType.ViralityOnBoardingView; break;
                case NotificationType.PuzzlePieceFoundNotification: viewType = NotificationViewType.ViralityPuzzlePieceFoundView; break;
                case NotificationType.NewsNotification: viewType = NotificationViewType.NewsNotificationView; break;
                default:
                    // Trophy notices, and any type without a case above, land here. The notice is
                    // not passed on, and OnPress does not read its hit point.
                    GameController.SharedInstance.isoController.trophyCabnet.OnPress(Vector3.zero);
                    return;
            }

            GameController.SharedInstance.viewController.CreateNotificationView(
                ViewController.GetNotificationViewModel(viewType, nModel, Vector3.up * 8f, ViewTransition.NotificationView));
        }
    }
}
