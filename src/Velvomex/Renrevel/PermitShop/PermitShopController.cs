using UnityEngine;
using Velvomex.Renrevel.Database;
using Velvomex.Renrevel.Utils;

namespace Velvomex.Renrevel
{
    public class PermitShopController : MonoBehaviour
    {
        /// <summary>
        /// Set only around the opening of the permit shop sub-tab from its notice.
        /// </summary>
        public bool forcePan;

        public bool BoughtAnyPermit
        {
            get { return DatabaseManager.GetBool(Constants.PermitPurchasedKey, false); }
        }
    }
}
