using UnityEngine;
using UnityEngine.EventSystems;

namespace Velvomex.Renrevel.UI{
    public class DragCorrector : MonoBehaviour {

        public int dragTH;
        public int baseTH = 6, basePPI = 210;

        void Start()
        {
            // Integer math: multiply before dividing, e.g. 6*420/210 = 12; dividing first would
            // truncate to zero. An unknown dpi (0) counts as basePPI, giving baseTH.
            dragTH = baseTH * (Screen.dpi > 0 ? (int)Screen.dpi : basePPI) / basePPI;

            EventSystem eventSys = GetComponent<EventSystem>();
            // Threshold applies only when this object also has the EventSystem.
            if( eventSys )
            {
                eventSys.pixelDragThreshold = dragTH;
            }
        }

    }
}
