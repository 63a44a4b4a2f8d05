using System.Collections.Generic;
using UnityEngine;
using Velvomex.Renrevel.Data;
using Velvomex.Renrevel.Database;
using Velvomex.Renrevel.Notification;
using Velvomex.Renrevel.TrophyCabnet;
using Velvomex.Renrevel.Utils;

namespace Velvomex.Renrevel.Game
{
	/// <summary>
	/// The trophy cabinet in the iso world. Each wool level wins Bronze, Silver, Gold and Platinum
	/// in turn (trophy 0 to 3) as its sheep count, which the game saves under
	/// TrophyCabnetSheepCount + level, reaches the trophy's goal. The history under
	/// ServerKeyTrophyCabnet keeps the number of trophies won per level ("Level3=2": Bronze and
	/// Silver of wool 3).
	/// </summary>
	public class TrophyCabnetController : GenericIsoEventHandler
	{
		#region Data

		/// <summary>
		/// Sheep goal of each trophy: Bronze, Silver, Gold, Platinum.
		/// </summary>
		public static float[] TrophyGoals = { 100f, 500f, 2000f, 10000f };

		/// <summary>
		/// Reward of each trophy (Bronze, Silver, Gold, Platinum) per wool level, row 0 is wool 1;
		/// paid in TrophyRewardTypes of the same level.
		/// </summary>
		public static double[,] TrophyRewards =
		{
			{ 5, 10, 25, 50 },
			{ 10, 20, 50, 100 },
			{ 15, 30, 75, 150 },
			{ 20, 40, 100, 200 },
			{ 1, 2, 5, 10 },
			{ 30, 60, 150, 300 },
			{ 35, 70, 175, 350 },
			{ 40, 80, 200, 400 },
			{ 45, 90, 225, 450 },
			{ 2, 4, 10, 20 },
			{ 55, 110, 275, 550 },
			{ 60, 120, 300, 600 },
			{ 65, 130, 325, 650 },
			{ 70, 140, 350, 700 },
			{ 3, 6, 15, 30 }
		};

		public static RewardType[] TrophyRewardTypes =
		{
			RewardType.SpiritWool, RewardType.SpiritWool, RewardType.SpiritWool, RewardType.SpiritWool, RewardType.GoldenWool,
			RewardType.SpiritWool, RewardType.SpiritWool, RewardType.SpiritWool, RewardType.SpiritWool, RewardType.GoldenWool,
			RewardType.SpiritWool, RewardType.SpiritWool, RewardType.SpiritWool, RewardType.SpiritWool, RewardType.GoldenWool
		};

		#endregion

		#region Variables

		public Dictionary<int, TrophyCabnetData> trophyCabnetRewards;

		public bool IsTrophyCabnetOpen;

		// The current wool level's count as UpdateSheepData last read it, and the one before.
		public float CurrentSheepCount;
		public float PrevSheepAmount;

		// The trophy whose reward dialog is open (see SetTrophyHistory).
		public string OpenedTrophy;
		public double OpenedTrophyReward;
		int openedTrophyType;

		TrophyCabnetViewController trophyCabnetViewController = new TrophyCabnetViewController();

		#endregion

		public int CurrentWoolID {
			get { return GameController.SharedInstance.levelProgressionController.WoolLevel; }
		}

		/// <summary>
		/// The goal of the current level's next trophy (Platinum's once all are won).
		/// </summary>
		public float CurrentGoal {
			get { return GetLevelGoal(LevelTrophy(CurrentWoolID)); }
		}

		void Awake()
		{
			trophyCabnetRewards = new Dictionary<int, TrophyCabnetData>();
			for (int level = 1; level <= Constants.MaxWoolLevelCount; level++)
			{
				TrophyCabnetData data = new TrophyCabnetData();
				data.Bronze = TrophyRewards[level - 1, 0];
				data.Silver = TrophyRewards[level - 1, 1];
				data.Gold = TrophyRewards[level - 1, 2];
				data.Platinum = TrophyRewards[level - 1, 3];
				trophyCabnetRewards.Add(level, data);
			}
		}

		/// <summary>
		/// A tap on the cabinet opens its HUD panel with the trophy table.
		/// </summary>
		public override void OnPress(Vector3 hitPoint)
		{
			GameController.SharedInstance.viewController.hudPanelViewController.tabViewController.OpenSubTab(HudView.TrophyCabnet, HUDTabButtons.Build, null);
			trophyCabnetViewController.OpenHudUI(trophyCabnetRewards);
		}

		public void InitializeDefaultSheep()
		{
			if (DatabaseManager.GetBool(Constants.IsTrophyCabnetInitialized, false))
				return;
			for (int level = 1; level <= Constants.MaxWoolLevelCount; level++)
				DatabaseManager.SetFloat(Constants.TrophyCabnetSheepCount + level, 0);
			DatabaseManager.SetString(Constants.ServerKeyTrophyCabnet, Constants.serverKeyDefaultValue);
			DatabaseManager.SetBool(Constants.IsTrophyCabnetInitialized, true);
		}

		/// <summary>
		/// Reads the current level's count; reaching the goal wins the next trophy: it is saved in
		/// the history, its notice flag is set, its notice added and its reward dialog queued. An
		/// open table is refilled with the new count.
		/// </summary>
		public void UpdateSheepData()
		{
			int woolLevel = CurrentWoolID;
			int trophy = LevelTrophy(woolLevel);
			PrevSheepAmount = CurrentSheepCount;
			CurrentSheepCount = DatabaseManager.GetFloat(Constants.TrophyCabnetSheepCount + woolLevel, 0);
			if (trophy < Totaltrophies() && CurrentSheepCount >= GetLevelGoal(trophy))
			{
				SaveTrophyHistory(woolLevel, trophy + 1);
				DatabaseManager.SetBool(Constants.trophyCabnetNotification + TrophyId(woolLevel, trophy), true);
				TrophyNotificationModel nModel = GameController.SharedInstance.notificationController.AddTrophyNotification(trophy, woolLevel);
				GameController.SharedInstance.infoController.AddToQueue(View.RewardTrophyCabnetView, nModel);
			}
			if (IsTrophyCabnetOpen)
				trophyCabnetViewController.ReloadTabData();
		}

		#region Trophies

		/// <summary>
		/// The number of trophies won for the level, which is also the index of the next one.
		/// </summary>
		public int LevelTrophy(int woolLevel)
		{
			Dictionary<string, string> history = TrophyHistory();
			string won;
			return history.TryGetValue(Constants.ServerKeyIndex + woolLevel, out won) ? int.Parse(won) : 0;
		}

		public int GetLevelTrophies(int woolLevel)
		{
			return LevelTrophy(woolLevel);
		}

		public int Totaltrophies()
		{
			return TrophyGoals.Length;
		}

		/// <summary>
		/// Past the last trophy (a completed level) the Platinum goal is kept.
		/// </summary>
		public float GetLevelGoal(int trophy)
		{
			return TrophyGoals[Mathf.Clamp(trophy, 0, TrophyGoals.Length - 1)];
		}

		public float GetTrophyWoolSelectedGoal(int trophy)
		{
			return GetLevelGoal(trophy);
		}

		public RewardType GetSelectedRewardType(int woolLevel)
		{
			return TrophyRewardTypes[woolLevel - 1];
		}

		public bool IsRewardTypeGoldenWoolForWool(int woolLevel)
		{
			return GetSelectedRewardType(woolLevel) == RewardType.GoldenWool;
		}

		/// <summary>
		/// Called when a trophy's reward dialog opens: that trophy becomes the opened one (its
		/// reward, sprite and notice flag) and is recorded as won. The history never goes down, so
		/// an older dialog opened after a newer win keeps the newer one.
		/// </summary>
		public void SetTrophyHistory(int trophyType, int woolLevel)
		{
			openedTrophyType = trophyType;
			OpenedTrophy = TrophyId(woolLevel, trophyType);
			OpenedTrophyReward = TrophyRewards[woolLevel - 1, trophyType];
			SaveTrophyHistory(woolLevel, trophyType + 1);
		}

		public Sprite RewardedTrophySprite()
		{
			return UIIconsData.Instance.trophiesSprites[openedTrophyType];
		}

		/// <summary>
		/// Names a trophy of a level, e.g. "Level3Trophy1" for the Silver of wool 3.
		/// </summary>
		string TrophyId(int woolLevel, int trophy)
		{
			return Constants.ServerKeyIndex + woolLevel + Constants.TrophyName + trophy;
		}

		Dictionary<string, string> TrophyHistory()
		{
			return Utility.CustomStringtoDictionary(DatabaseManager.GetString(Constants.ServerKeyTrophyCabnet, Constants.serverKeyDefaultValue));
		}

		void SaveTrophyHistory(int woolLevel, int trophiesWon)
		{
			Dictionary<string, string> history = TrophyHistory();
			string key = Constants.ServerKeyIndex + woolLevel;
			string won;
			if (history.TryGetValue(key, out won) && int.Parse(won) >= trophiesWon)
				return;
			history[key] = trophiesWon.ToString();
			List<string> pairs = new List<string>();
			foreach (KeyValuePair<string, string> item in history)
				pairs.Add(item.Key + "=" + item.Value);
			DatabaseManager.SetString(Constants.ServerKeyTrophyCabnet, string.Join(";", pairs));
		}

		#endregion
	}
}
