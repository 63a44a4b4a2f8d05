using UnityEngine;
using Velvomex.Renrevel.Game;
using Velvomex.Renrevel.Utils;

namespace Velvomex.Renrevel.Iso
{
	/// <summary>
	/// The delivery van: carries one reward, credited when it stays at the platform.
	/// </summary>
	public class DeliveryVehicleController : MonoBehaviour
	{
		public RewardType rewardType;
		public double rewardQuantity;

		public void UpdateRewardData (RewardType rewardType, double rewardQuantity)
		{
			this.rewardType = rewardType;
			this.rewardQuantity = rewardQuantity;
		}

		public void DoStayStartAction ()
		{
			GameController.SharedInstance.viewController.rewardViewController.AnimateReward (rewardQuantity, rewardType);
		}
	}
}
