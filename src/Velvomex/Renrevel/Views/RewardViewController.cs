/*
 * Adds a reward to its saved currency balance and punches the matching HUD icon; any RewardType
 * other than GoldenWool counts as spirit wool.
 */
using DG.Tweening;
using UnityEngine;
using Velvomex.Renrevel.Database;
using Velvomex.Renrevel.Utils;

namespace Velvomex.Renrevel.Views
{
    /// <summary>
    /// Credits rewards to the saved balance of their currency and punches that currency's HUD
    /// icon.
    /// </summary>
    public class RewardViewController : MonoBehaviour
    {
        public Transform goldenWoolIcon;
        public Transform spiritWoolIcon;

        public void AnimateReward(double amount, RewardType rewardType)
        {
            string key = rewardType == RewardType.GoldenWool ? Constants.GoldenWool : Constants.TotalSpiritWools;
            DatabaseManager.SetFloat(key, DatabaseManager.GetFloat(key, 0) + (float)amount);
            Debug.Log("Reward " + amount + " " + rewardType + ", balance " + DatabaseManager.GetFloat(key, 0));

            Transform icon = rewardType == RewardType.GoldenWool ? goldenWoolIcon : spiritWoolIcon;
            // DOKill and resetting the scale stop an earlier punch mid-grow, so rapid rewards
            // don't compound.
            icon.DOKill();
            icon.localScale = Vector3.one;
            // Up to 1.3 in 0.15 s, back down on the Yoyo loop.
            icon.DOScale(Vector3.one * 1.3f, 0.15f).SetEase(Ease.OutSine).SetLoops(2, LoopType.Yoyo);
        }
    }
}
