using UnityEngine;
using Velvomex.Renrevel.Iso;
using Velvomex.Renrevel.Iso.House;

namespace Velvomex.Renrevel.Game
{
    /// <summary>
    /// The iso world's controllers, as the scene wires them.
    /// </summary>
    public class IsoController : MonoBehaviour
    {
        public IsoRef isoRef;
        public HouseIsoController houseIsoController;
        public ShippingDepotController shippingDepotController;
        public FactoryController factoryController;
        public TrophyCabnetController trophyCabnet;
    }
}
