/*
 * Decides, on each mission completion event, whether to raise the dragon den and permit shop
 * notifications once a mission id reaches their thresholds. Two stored flags, loaded in the
 * constructor, stop each notification after its Shown method has run.
 */
using Velvomex.Renrevel.Events;
using Velvomex.Renrevel.Mission;
using Velvomex.Renrevel.Database;
using Velvomex.Renrevel.Game;
using Velvomex.Renrevel.Utils;

public class MapNotificationsController
{
	private bool dragonDenOpened;
	private bool permitShopOpened;

    public MapNotificationsController()
    {
        EventManager.MissionCompletionNotification += HandleMissionCompletedNotification;
		dragonDenOpened = DatabaseManager.GetBool("DragonDenOpenedNew", false);
		permitShopOpened = DatabaseManager.GetBool("PermitShopOpened", false);
    }

    public void HandleMissionCompletedNotification(MissionModel mModel)
    {
        if (mModel == null)
            return;

        CheckToShowDragonDenViewNotification(mModel.Data.Id);
        CheckToShowPermitShopViewNotification(mModel.Data.Id);
    }

    private void CheckToShowDragonDenViewNotification(int missionId)
    {
        // The threshold is inclusive and keeps firing on every later completion until
        // DragonDenShown is called.
        if (missionId >= Constants.IDToShowDragonDenNotification && !dragonDenOpened)
        {
            GameController.SharedInstance.notificationController.HandleDragonDenNotification();
        }
    }

    private void CheckToShowPermitShopViewNotification(int missionId)
    {
        // Also stays quiet once any permit has been bought, even if the shop was never opened.
        if (missionId >= Constants.IDToShowPermitShopNotification && !permitShopOpened && !GameController.SharedInstance.permitShopController.BoughtAnyPermit)
        {
            GameController.SharedInstance.notificationController.HandlePermitShopNotification();
        }
    }

	public void DragonDenShown()
	{
        dragonDenOpened = true;
		// The key must match the one read in the constructor, or the flag resets next session.
		DatabaseManager.SetBool("DragonDenOpenedNew", dragonDenOpened);
	}

	public void PermitShopShown()
	{
		permitShopOpened = true;
		DatabaseManager.SetBool("PermitShopOpened", permitShopOpened);
	}
}
