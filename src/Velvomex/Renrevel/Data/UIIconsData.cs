using UnityEngine;

namespace Velvomex.Renrevel.Data
{
	/// <summary>
	/// The UI's icon sets, set in the inspector: woolLevelSprites by wool level (index 0 is wool 1),
	/// trophiesSprites by trophy (Bronze, Silver, Gold, Platinum).
	/// </summary>
	public class UIIconsData : MonoBehaviour
	{
		public static UIIconsData Instance;

		public Sprite[] woolLevelSprites;
		public Sprite[] trophiesSprites;

		void Awake()
		{
			Instance = this;
		}
	}
}
