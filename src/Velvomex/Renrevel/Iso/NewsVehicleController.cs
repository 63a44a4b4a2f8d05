using UnityEngine;
using Velvomex.Renrevel.Game;

namespace Velvomex.Renrevel.Iso
{
	/// <summary>
	/// The news van: carries one news id, posted as a news notice when it stays at the platform.
	/// </summary>
	public class NewsVehicleController : MonoBehaviour
	{
		public int newsId;

		public void UpdateNewsData (int newsId)
		{
			this.newsId = newsId;
		}

		public void DoStayStartAction ()
		{
			GameController.SharedInstance.notificationController.AddNewsNotification (newsId);
		}
	}
}
