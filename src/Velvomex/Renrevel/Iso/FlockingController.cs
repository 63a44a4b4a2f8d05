using System.Collections.Generic;
using UnityEngine;

namespace Velvomex.Renrevel.Iso
{
	/// <summary>
	/// Keeps the sheep that are out in the world, newest last.
	/// </summary>
	public class FlockingController : MonoBehaviour
	{
		public List<Sheep> ActiveSheepList = new List<Sheep>();

		public void AddSheep(Sheep sheep)
		{
			sheep.flock = this;
			ActiveSheepList.Add(sheep);
		}

		public void RemoveSheep(Sheep sheep)
		{
			ActiveSheepList.Remove(sheep);
		}
	}
}
