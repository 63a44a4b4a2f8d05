using UnityEngine;
using UnityEngine.UI;
using Tacticsoft;

namespace Velvomex.Renrevel.TrophyCabnet
{
	/// <summary>
	/// References of the trophy cabinet's HUD panel. mainScroll is the table that scrolls to the
	/// current level (the same TableView as trophyCabnet_tableView in the panel).
	/// </summary>
	public class TrophyCabnetRefs : MonoBehaviour
	{
		public TableView trophyCabnet_tableView;
		public TableView mainScroll;
		public Text HeadingText;
		public Image[] WoolImages;
		public GameObject commonItem;
		public Sprite whiteTrophyImage;
	}
}
