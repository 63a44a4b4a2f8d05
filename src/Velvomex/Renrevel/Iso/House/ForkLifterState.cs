namespace Velvomex.Renrevel.Iso.House
{
	/// <summary>
	/// Resting comes first, so a cart that was never started stands still.
	/// </summary>
	public enum ForkLifterState
	{
		Resting,
		TowardsShipping,
		Waiting,
		BackToHouse
	}
}
