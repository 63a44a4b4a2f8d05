using System.Collections.Generic;
using UnityEngine;

namespace Velvomex.Renrevel.Game
{
    /// <summary>
    /// Told each tutorial step as the world reaches it; keeps them in order.
    /// </summary>
    public class TutorialController : MonoBehaviour
    {
        public List<string> steps = new List<string>();

        public void OnCartComplete()
        {
            Step("CartComplete");
        }

        public void OnVehicleAppearanceComplete()
        {
            Step("VehicleAppearanceComplete");
        }

        public void DragonCameUpOnMiners()
        {
            Step("DragonCameUpOnMiners");
        }

        void Step(string step)
        {
            steps.Add(step);
            Debug.Log("Tutorial step: " + step);
        }
    }
}
