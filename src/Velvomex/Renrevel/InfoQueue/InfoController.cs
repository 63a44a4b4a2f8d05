using System.Collections.Generic;
using UnityEngine;
using Velvomex.Renrevel.Game;
using Velvomex.Renrevel.Utils;
using Velvomex.Renrevel.Views;

namespace Velvomex.Renrevel.InfoQueue
{
    /// <summary>
    /// Shows queued views one at a time: the first queued opens at once, each later one when
    /// the current is removed.
    /// </summary>
    public class InfoController : MonoBehaviour
    {
        public List<ViewModel> queue = new List<ViewModel>();
        public BaseView currentView;

        public void AddToQueue(View view, object model)
        {
            queue.Add(ViewController.GetViewModel(view, ViewTransition.BounceView, model));
            if (queue.Count == 1)
            {
                ShowCurrent();
            }
        }

        /// <summary>
        /// Closes the current view (without its OnClose) and shows the next one.
        /// </summary>
        public void RemoveCurrentFromQueue()
        {
            ViewController viewController = GameController.SharedInstance.viewController;
            viewController.openViews.Remove(currentView);
            Destroy(currentView.gameObject);
            currentView = null;

            queue.RemoveAt(0);
            if (queue.Count > 0)
            {
                ShowCurrent();
            }
        }

        void ShowCurrent()
        {
            currentView = GameController.SharedInstance.viewController.CreateView(queue[0]);
        }
    }
}
