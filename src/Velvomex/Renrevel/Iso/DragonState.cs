/*
 * Dragon behaviour states; no member sets a value, so ComeToCaveFront is the default.
 */
namespace Velvomex.Renrevel.Iso
{
	public enum DragonState
	{
		ComeToCaveFront,
		Idle,
		WanderWalk,
		WanderFly,
		Sleeping,
		TakeOff,
		BackToCaveFront,
		BackToCave
	}
}
