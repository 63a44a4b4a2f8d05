using UnityEngine;
using Velvomex.Renrevel.Database;
using Velvomex.Renrevel.Game;
using Velvomex.Renrevel.Utils;

namespace Velvomex.Renrevel
{
    /// <summary>
    /// The dragon den's kennel. Dogs are bought with golden wool at DogCosts[index]; a bought dog
    /// is saved under Constants.DogPurchased + index.
    /// </summary>
    public class DogHouseController : MonoBehaviour
    {
        /// <summary>
        /// Golden wool price of each dog; index 15 is the pet of the friends puzzle.
        /// </summary>
        public static int[] DogCosts = { 10, 20, 30, 40, 50, 60, 75, 90, 100, 120, 140, 160, 180, 200, 250, 150 };

        public bool IsAnyDogPurchased
        {
            get
            {
                for (int i = 0; i < DogCosts.Length; i++)
                {
                    if (DatabaseManager.GetBool(Constants.DogPurchased + i, false)) return true;
                }
                return false;
            }
        }

        public int DogCostAtIndex(int index)
        {
            return DogCosts[index];
        }

        /// <summary>
        /// Pays the dog's cost from the golden wool balance, unless isFree; refused (false) when
        /// the balance is short.
        /// </summary>
        public bool PurchaseDog(int index, bool selectDog, bool isFree)
        {
            if (!isFree)
            {
                float balance = DatabaseManager.GetFloat(Constants.GoldenWool, 0);
                if (balance < DogCosts[index]) return false;
                DatabaseManager.SetFloat(Constants.GoldenWool, balance - DogCosts[index]);
            }
            DatabaseManager.SetBool(Constants.DogPurchased + index, true);
            return true;
        }

        /// <summary>
        /// Brings the den into focus and opens the kennel sub-tab.
        /// </summary>
        public void GetInFocusAndOpenView()
        {
            Debug.Log("Dragon den in focus");
            GameController.SharedInstance.viewController.hudPanelViewController.tabViewController.OpenSubTab(HudView.DogHouseView, HUDTabButtons.Build, null);
        }
    }
}
