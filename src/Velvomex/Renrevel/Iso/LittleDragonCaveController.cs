/*
 * Spawns one pet from a prefab list under a container and swaps it for another when a different
 * one is chosen. Initialize loads the saved choice into selectedIndex, which StartDragon and
 * GetDragonObject turn into a live pet. UseDragon either spawns the first pet or raises
 * requestToChangeDragon and calls the current pet back. DragonBackToCave destroys the old object
 * and spawns the one for the latest selectedIndex.
 */
using UnityEngine;
using Velvomex.Renrevel.Utils;
using Velvomex.Renrevel.Database;
using Velvomex.Renrevel.Game;

namespace Velvomex.Renrevel.Iso
{
    public class LittleDragonCaveController : MonoBehaviour
    {
        public GameObject[] dragonsPrefabs;
        public Transform dragonContainer;
        private LittleDragonController activeDragonController;
        public bool requestToChangeDragon;

        private int selectedIndex;
        GameObject dragonObject;
        public void Initialize()
        {
            // The stored choice is 1-based, with 1 as the default, to match the ID - 1 in
            // GetDragonObject.
            selectedIndex = DatabaseManager.GetInt("DogUseKey", 1);
        }
        public void StartDragon()
        {
            activeDragonController = GetDragonObject(selectedIndex);
            activeDragonController.Initialize();
        }
        public void UseDragon(int ID)
        {
            //当请求更换小狗皮肤时，若上一只还未回到小狗窝，则将请求保存起来，等到下一只小狗回到小狗窝时，再完成更换小狗皮肤
            selectedIndex = ID;
            if (activeDragonController == null)
            {
                //教学关特殊处理
                if (GameController.SharedInstance.IsTutorialMode)
                {
                    StartDragon();
                }
                else
                {
                    // Outside the tutorial the first pet appears after a three-second delay; the
                    // method is named as a string for Invoke. A second request within the delay
                    // replaces the first, so one pet spawns.
                    CancelInvoke("StartDragon");
                    Invoke("StartDragon", 3);
                }

            }
            else
            {
                requestToChangeDragon = true;
                // When this is false, only the flag is raised; the pet is replaced later by
                // DragonBackToCave.
                if (activeDragonController.canChangeDragon)
                {
                    //立刻叫小狗回去
                    activeDragonController.BackToCaveFront();
                }
            }
        }

        #region 新手教学部分
        public Transform StartChasingMinerInTutorial()
        {
            // This needs a pet already spawned; in the tutorial, UseDragon spawns it at once
            // rather than after a delay.
            activeDragonController.StartChasingMinerinTutorial();
            return activeDragonController.transform;
        }
        #endregion

        public LittleDragonController GetDragonObject(int ID)
        {
            // IDs are 1-based, so ID 1 selects prefab element 0.
            dragonObject = Instantiate(Utility.GetObjectForLevel(dragonsPrefabs, ID - 1));
            dragonObject.transform.SetParent(dragonContainer, false);
            return dragonObject.GetComponent<LittleDragonController>();
        }

        //回到小狗窝里之后，把请求改了
        public void DragonBackToCave()
        {
            requestToChangeDragon = false;
            // dragonObject holds only the latest spawn. Destroying it before StartDragon keeps one
            // pet in the container.
            Destroy(dragonObject);
            StartDragon();
        }
    }
}
