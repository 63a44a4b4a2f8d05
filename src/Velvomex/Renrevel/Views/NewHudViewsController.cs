using UnityEngine;
using Velvomex.Renrevel.Utils;

namespace Velvomex.Renrevel.Views
{
    /// <summary>
    /// Holds the HUD panels (sub-tabs), hudViewObjects indexed by HudView.
    /// </summary>
    public class NewHudViewsController : MonoBehaviour
    {
        public GameObject[] hudViewObjects;

        public GameObject GetViewObjectFor(HudView hudView)
        {
            return hudViewObjects[(int)hudView];
        }
    }
}
