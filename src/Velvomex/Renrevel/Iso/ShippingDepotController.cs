using System.Collections.Generic;
using UnityEngine;
using Velvomex.Renrevel.Database;
using Velvomex.Renrevel.Events;
using Velvomex.Renrevel.Utils;

namespace Velvomex.Renrevel.Iso
{
	/// <summary>
	/// The shipping depot's fleet: vehicles 1 to the saved fleet size, each at its saved level
	/// (Vehicle_{id}_Level_, 1 when unsaved). The fleet is read from the save on first use.
	/// </summary>
	public class ShippingDepotController : MonoBehaviour
	{
		Dictionary<int, VehicleModel> vehicleDict;

		public Dictionary<int, VehicleModel> VehicleDict {
			get {
				if (vehicleDict == null) {
					vehicleDict = new Dictionary<int, VehicleModel> ();
					int fleetSize = DatabaseManager.GetInt (Constants.FleetSizeKey, 1);
					for (int id = 1; id <= fleetSize; id++) {
						VehicleModel vehicle = new VehicleModel ();
						vehicle.level = DatabaseManager.GetInt (string.Format (Constants.VehicleLevel, id), 1);
						vehicleDict.Add (id, vehicle);
					}
				}
				return vehicleDict;
			}
		}

		/// <summary>
		/// Raises the vehicle one level, saves it and tells the train through UpdateVehicle.
		/// </summary>
		public void UpgradeVehicle (int id)
		{
			VehicleModel vehicle = VehicleDict [id];
			vehicle.level++;
			DatabaseManager.SetInt (string.Format (Constants.VehicleLevel, id), vehicle.level);
			EventManager.DoUpdateVehicle (id);
		}
	}
}
