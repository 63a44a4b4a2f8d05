namespace Velvomex.Renrevel.Iso
{
	public class VehicleModel
	{
		public int id;
		public int level;
	}
}
