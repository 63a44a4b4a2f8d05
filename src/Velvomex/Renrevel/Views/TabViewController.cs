using UnityEngine;
using Velvomex.Renrevel.Game;
using Velvomex.Renrevel.Utils;
using Velvomex.Renrevel.Views;

namespace Velvomex.Renrevel
{
    /// <summary>
    /// The HUD tab panel: one sub-tab open at a time, its object from NewHudViewsController.
    /// </summary>
    public class TabViewController : MonoBehaviour
    {
        public GameObject currentSubTabObject;
        public HudView currentSubTab;

        /// <summary>
        /// Opens the panel of view under tab; a panel holding a BaseView gets viewObject through
        /// OnOpen.
        /// </summary>
        public void OpenSubTab(HudView view, HUDTabButtons tab, object viewObject)
        {
            CloseTabPanel();

            currentSubTab = view;
            currentSubTabObject = GameController.SharedInstance.viewController.newHudViewsController.GetViewObjectFor(view);
            currentSubTabObject.SetActive(true);

            BaseView baseView = currentSubTabObject.GetComponent<BaseView>();
            if (baseView != null)
            {
                baseView.OnOpen(viewObject);
            }
        }

        public void CloseTabPanel()
        {
            if (currentSubTabObject != null)
            {
                currentSubTabObject.SetActive(false);
                currentSubTabObject = null;
            }
        }
    }
}
