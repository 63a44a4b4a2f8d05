using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using Velvomex.Renrevel.Utils;

namespace Velvomex.Renrevel.Views
{
    /// <summary>
    /// What to open: a View or a NotificationViewType, the model handed to OnOpen, the local
    /// offset and the transition.
    /// </summary>
    public class ViewModel
    {
        public View view;
        public NotificationViewType notificationViewType;
        public ViewTransition transition;
        public object model;
        public Vector3 offset;
    }

    /// <summary>
    /// Opens views from their prefabs under viewContainer and keeps the open ones, the last
    /// opened on top. viewPrefabs is indexed by View, notificationViewPrefabs by
    /// NotificationViewType.
    /// </summary>
    public class ViewController : MonoBehaviour
    {
        public HudPanelViewController hudPanelViewController;
        public NewHudViewsController newHudViewsController;
        public RewardViewController rewardViewController;

        public Transform viewContainer;
        public BaseView[] viewPrefabs;
        public BaseView[] notificationViewPrefabs;

        public List<BaseView> openViews = new List<BaseView>();

        public static ViewModel GetViewModel(View view, ViewTransition transition, object model)
        {
            return new ViewModel { view = view, transition = transition, model = model };
        }

        public static ViewModel GetNotificationViewModel(NotificationViewType viewType, object model, Vector3 offset, ViewTransition transition)
        {
            return new ViewModel { notificationViewType = viewType, model = model, offset = offset, transition = transition };
        }

        public BaseView CreateView(ViewModel viewModel)
        {
            return OpenView(viewPrefabs[(int)viewModel.view], viewModel);
        }

        public BaseView CreateNotificationView(ViewModel viewModel)
        {
            return OpenView(notificationViewPrefabs[(int)viewModel.notificationViewType], viewModel);
        }

        BaseView OpenView(BaseView prefab, ViewModel viewModel)
        {
            BaseView view = Instantiate(prefab, viewContainer);
            view.transform.localPosition = viewModel.offset;
            view.gameObject.SetActive(true);
            openViews.Add(view);

            if (viewModel.transition == ViewTransition.BounceView)
            {
                view.transform.localScale = Vector3.zero;
                view.transform.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutBack);
            }

            view.OnOpen(viewModel.model);
            return view;
        }

        /// <summary>
        /// Destroys the top view without calling its OnClose: views call this from their own
        /// OnClose.
        /// </summary>
        public void RemoveView()
        {
            if (openViews.Count == 0) return;

            BaseView view = openViews[openViews.Count - 1];
            openViews.RemoveAt(openViews.Count - 1);
            Destroy(view.gameObject);
        }

        void Update()
        {
            // The device's back key closes the top view the way the view itself closes.
            if (Input.GetKeyDown(KeyCode.Escape) && openViews.Count > 0)
            {
                openViews[openViews.Count - 1].OnClose();
            }
        }
    }
}
