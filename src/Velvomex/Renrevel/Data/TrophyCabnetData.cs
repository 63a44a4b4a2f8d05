namespace Velvomex.Renrevel.Data
{
	/// <summary>
	/// The rewards of one wool level's trophies.
	/// </summary>
	public class TrophyCabnetData
	{
		public double Bronze;
		public double Silver;
		public double Gold;
		public double Platinum;
	}
}
