/*
 * Forwards a press on this object to the assigned dragon controller's tap handling; the hit point
 * is ignored.
 */
using UnityEngine;
using Velvomex.Renrevel.Iso;

public class LittleDragonTap : GenericIsoEventHandler {

    public LittleDragonController littleDragonController;

    #region GenericIsoEventHandler methods
    public override void OnPress (Vector3 hitPoint)
    {
        littleDragonController.LittleDragonTap();
    }
    #endregion

}
