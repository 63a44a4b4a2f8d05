using UnityEngine;

namespace Velvomex.Renrevel.Iso
{
	/// <summary>
	/// A miner sheep; body is the moving part that the dragon chases. The sheep's object is
	/// deactivated when it enters the mine, and then it leaves its flock's active list.
	/// </summary>
	public class Sheep : MonoBehaviour
	{
		public Transform body;
		public FlockingController flock;

		void OnDisable()
		{
			if(flock != null)
				flock.RemoveSheep(this);
		}
	}
}
