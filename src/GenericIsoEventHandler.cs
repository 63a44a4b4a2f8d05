using UnityEngine;

/// <summary>
/// Base of everything that can be tapped in the iso world: the iso input calls OnPress on the
/// handler of the collider that was touched, with the touched point.
/// </summary>
public class GenericIsoEventHandler : MonoBehaviour {

	public virtual void OnPress (Vector3 hitPoint)
	{
	}
}
