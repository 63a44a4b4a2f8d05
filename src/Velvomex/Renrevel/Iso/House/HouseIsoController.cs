using UnityEngine;
using Velvomex.Renrevel.Database;
using Velvomex.Renrevel.Utils;

namespace Velvomex.Renrevel.Iso.House
{
	/// <summary>
	/// The houses (shearing centers) of the iso world. Houses are numbered from 1 to the saved
	/// house count; each one's utilisation (0 to 100) is saved under ShearingCenter_{id}_Utilization.
	/// </summary>
	public class HouseIsoController : MonoBehaviour
	{
		public double GetTotalUtilization ()
		{
			double total = 0;
			int houseCount = DatabaseManager.GetInt (Constants.HouseCountKey, 1);
			for (int i = 1; i <= houseCount; i++) {
				total += DatabaseManager.GetFloat (string.Format (Constants.ShearingCenterUtilization, i), 0);
			}
			return total;
		}
	}
}
