/*
 * Only the scene references of one trophy-table row; whatever fills the row sets these images,
 * texts and sliders.
 */
using UnityEngine;
using UnityEngine.UI;
using Tacticsoft;

namespace Velvomex.Renrevel.TrophyCabnet
{
	/// <summary>
	/// A row of the trophy table: one wool level.
	/// </summary>
	public class TrophyCabnetItemRefs : TableViewCell
	{
		public GameObject whiteBg;
		public Image woolLevel;
		public Text woolname;
		public Text reward;
		public GameObject border1;
		public Slider slidervalue;
		public Slider Prevslidervalue;
		public Text goal;
		public GameObject sheep;
		public Image currentTrophy;
		public Image trophy;
		/// <summary>
		/// These two images match the two RewardType values that a level's trophies can pay.
		/// </summary>
		public GameObject SpiritWoolImg;
		public GameObject GoldenWoolImg;
		public GameObject woolLevelOverlay;
	}
}
