/*
 * A depot vehicle's level: VehicleDict loads it and UpgradeVehicle raises it.
 */
namespace Velvomex.Renrevel.Iso
{
	public class VehicleModel
	{
		public int level;
	}
}
