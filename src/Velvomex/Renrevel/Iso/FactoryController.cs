using UnityEngine;
using Velvomex.Renrevel.Game;

namespace Velvomex.Renrevel.Iso
{
	/// <summary>
	/// The factory's sheep: the tutorial has its own flock.
	/// </summary>
	public class FactoryController : MonoBehaviour
	{
		public FlockingController flockingController;
		public FlockingController tutorialFlockingController;

		/// <summary>
		/// Counts the flock that is in use: the tutorial's in tutorial mode, the main one otherwise.
		/// </summary>
		public int GetActiveSheepCount()
		{
			if(GameController.SharedInstance.IsTutorialMode)
				return tutorialFlockingController.ActiveSheepList.Count;
			return flockingController.ActiveSheepList.Count;
		}
	}
}
