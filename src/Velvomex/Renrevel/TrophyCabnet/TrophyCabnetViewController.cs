/*
 * Drives the trophy cabinet HUD panel as the data source of a Tacticsoft table view, with one row
 * per wool level. OpenHudUI finds the panel and caches the controller, refs and reward dictionary.
 * It registers itself as the data source, sets the heading and default sheep, reloads the table
 * and scrolls to the current wool's row. The table view then calls the row count, height and cell
 * methods, and GetObjectForCommon builds each row from the controller's trophy tier, saved sheep
 * counts and discovery state. Table rows start at 0, while wool levels, dictionary keys and
 * saved-count keys start at 1.
 */
using System;
using System.Collections.Generic;
using Tacticsoft;
using Velvomex.Renrevel.Data;
using UnityEngine;
using Velvomex.Renrevel.Utils;
using Velvomex.Renrevel.Game;
using UnityEngine.UI;
using Velvomex.Renrevel.Database;
using Velvomex.Renrevel.LevelProgression;

namespace Velvomex.Renrevel.TrophyCabnet
{
    public class TrophyCabnetViewController : ITableViewDataSource
    {

        /// <summary>
        /// Rewards per wool level, keyed by the one-based level number. It is null until OpenHudUI
        /// supplies it, and while null the table reports zero rows.
        /// </summary>
        private Dictionary<int, TrophyCabnetData> trophyCabnetDict;

        private GameObject trophyCabnetGameObject;

        private TrophyCabnetRefs trophyCabnetRefs;

        private TrophyCabnetController trophyCabnetController;

        private Transform currentRow;

        private LevelProgressionController levelProgressionController;
        private bool firstCall;

        /// <summary>
        /// Does nothing unless both the HUD view object and the scene's trophy cabinet controller
        /// exist.
        /// </summary>
        public void OpenHudUI(Dictionary<int, TrophyCabnetData> trophyCabnetDict)
        {

            trophyCabnetGameObject = GameController.SharedInstance.viewController.newHudViewsController.GetViewObjectFor(HudView.TrophyCabnet);

            if (trophyCabnetGameObject != null && GameController.SharedInstance.isoController.trophyCabnet != null)
            {
                this.trophyCabnetDict = trophyCabnetDict;

                // Here trophyCabnetDict is the parameter, not the field. When the controller or
                // refs are not cached yet, or no dictionary was passed, the field is replaced with
                // the controller's trophyCabnetRewards, so on the first open the passed dictionary
                // is not the one used.
                if (trophyCabnetController == null || trophyCabnetRefs == null || trophyCabnetDict == null)
                {
                    trophyCabnetController = GameController.SharedInstance.isoController.trophyCabnet;

                    trophyCabnetRefs = trophyCabnetGameObject.GetComponent<TrophyCabnetRefs>();

                    this.trophyCabnetDict = trophyCabnetController.trophyCabnetRewards;

                }

                // Assigned only once; later openings keep the existing data source.
                if (trophyCabnetRefs.trophyCabnet_tableView.dataSource == null)
                {
                    trophyCabnetRefs.trophyCabnet_tableView.dataSource = this;
                }



                trophyCabnetController.IsTrophyCabnetOpen = true;


                // Initialize must run before the reload because building cells reads
                // levelProgressionController, which Initialize assigns.
                Initialize();

                ReloadTabData();

                trophyCabnetController.UpdateSheepData();

                trophyCabnetController.UpdateSheepData();

                if (trophyCabnetRefs != null && trophyCabnetController != null && trophyCabnetRefs.trophyCabnet_tableView.IsTableViewInitialized())

                {
                    // Wool IDs start at 1 while table rows start at 0, so wool 3 scrolls to row 2.
                    // The scroll happens only once the table view reports itself initialized.
                    trophyCabnetRefs.mainScroll.scrollY = trophyCabnetRefs.mainScroll.GetScrollYForRow(trophyCabnetController.CurrentWoolID - 1, true);
                }

            }
        }

        /// <summary>
        /// Rebuilds the visible cells through the data source methods. It is skipped until
        /// OpenHudUI has cached the refs and controller.
        /// </summary>
        public void ReloadTabData()
        {

            if (trophyCabnetRefs != null && trophyCabnetController != null)
            {
                trophyCabnetRefs.trophyCabnet_tableView.ReloadData();
            }
        }

        void Initialize()
        {
            levelProgressionController = GameController.SharedInstance.levelProgressionController;

            trophyCabnetRefs.HeadingText.text = Language.Instance.GetText(LanguageConstants.TrophyPanelHeading);

            trophyCabnetController.InitializeDefaultSheep();





        }

        /// <summary>
        /// Tints each wool image by progress. A level with more than 3 trophies gets a Color with
        /// every component set to 255, and a discovered level gets white at alpha 76/255, about
        /// 30%. Any other level is opaque black. Images are indexed i - 1 because levels start at
        /// 1, so WoolImages needs at least as many entries as the dictionary.
        /// </summary>
        public void InitializeWoolImages()
        {

            for (int i = 1; i <= trophyCabnetDict.Count; i++)
            {

                int levelTrophy = trophyCabnetController.GetLevelTrophies(i);

                if (levelTrophy > 3)
                {
                    trophyCabnetRefs.WoolImages[i - 1].color = new Color(255, 255, 255, 255);
                }
                else if (levelProgressionController.IsDiscovered(i))
                {
                    trophyCabnetRefs.WoolImages[i - 1].color = new Color32(255, 255, 255, 76);
                }
                else
                {
                    trophyCabnetRefs.WoolImages[i - 1].color = new Color(0, 0, 0, 255);

                }

            }
        }


        /// <summary>
        /// Returns zero rows while no dictionary is set, so the table can be bound before any data
        /// arrives.
        /// </summary>
        public int GetNumberOfRowsForTableView(TableView tableView)
        {

            if (trophyCabnetDict == null)
            {
                return 0;
            }

            return trophyCabnetDict.Count;
        }

        public float GetHeightForRowInTableView(TableView tableView, int row)
        {

            // Every row has the same fixed height of 100.
            return 100;
        }

        public TableViewCell GetCellForRowInTableView(TableView tableView, int row)
        {
            return GetObjectForCommon(tableView, row);
        }

        /// <summary>
        /// Takes a cell from the table's pool under the prototype's reuse identifier, or clones the
        /// commonItem prototype and activates the clone. The row's visible parts are then set
        /// again, because a reused cell still holds its previous row's content.
        /// </summary>
        TrophyCabnetItemRefs GetObjectForCommon(TableView tableView, int row)
        {
            TrophyCabnetItemRefs prototypeCell = trophyCabnetRefs.commonItem.GetComponent<TrophyCabnetItemRefs>();
            TrophyCabnetItemRefs cell = tableView.GetReusableCell(prototypeCell.reuseIdentifier) as TrophyCabnetItemRefs;
            if (cell == null)
            {
                GameObject cellObject = GameObject.Instantiate(prototypeCell.gameObject);
                cellObject.SetActive(true);
                cell = cellObject.GetComponent<TrophyCabnetItemRefs>();
            }

            // Converts the zero-based table row to the one-based wool level. That level is used
            // for the dictionary, language keys, saved counts and controller calls, and the sprite
            // lookup below subtracts 1 again.
            row = row + 1;

            // Stripes the rows: levels 2, 4, 6 and so on show the white background.
            cell.whiteBg.SetActive(row % 2 == 0);

            string name = Language.Instance.GetText(LanguageConstants.WoolLevelName + (row));

            string undiscovered = Language.Instance.GetText(LanguageConstants.Undiscovered);

            bool isWoolDiscovered = false;


            // The trophy tier reached on this level. Values 0 to 2 pick the Bronze, Silver or Gold
            // reward below, and any other value picks Platinum.
            int rowtrophy = trophyCabnetController.LevelTrophy(row);

            cell.name = "Trophy";

            cell.woolLevel.sprite = Utility.GetSpriteForLevel(UIIconsData.Instance.woolLevelSprites, row -1);

            if (levelProgressionController.IsDiscovered(row))
            {
                cell.woolname.text = name.ToUpper();
            }
            else
            {
                cell.woolname.text = undiscovered.ToUpper();
            }

            
            if (rowtrophy == 0)
            {
                // The indexer throws KeyNotFoundException if the dictionary has no entry for this
                // one-based level.
                cell.reward.text = trophyCabnetDict[row].Bronze.ToString();
            }
            else if (rowtrophy == 1)
            {
                cell.reward.text = trophyCabnetDict[row].Silver.ToString();
            }
            else if (rowtrophy == 2)
            {
                cell.reward.text = trophyCabnetDict[row].Gold.ToString();
            }
            else
            {
                cell.reward.text = trophyCabnetDict[row].Platinum.ToString();
            }


            // The current wool shows live progress from the controller, plus a second slider for
            // the previous sheep amount. Other rows use the count saved under
            // "TrophyCabnetSheepCountLevel" plus the level number.
            if (trophyCabnetController.CurrentWoolID == row)
            {

                cell.border1.SetActive(true);

                float value = trophyCabnetController.CurrentSheepCount / trophyCabnetController.CurrentGoal;

                cell.slidervalue.value = value;

                cell.Prevslidervalue.value = trophyCabnetController.PrevSheepAmount / trophyCabnetController.CurrentGoal;


                // Once the tier reaches the total trophy count, the row reads as completed and the
                // sheep icon is hidden.
                if (rowtrophy >= trophyCabnetController.Totaltrophies())
                {
                    cell.goal.text = Language.Instance.GetText(LanguageConstants.TrophyCabnetCompleted);
                    cell.sheep.SetActive(false);
                }
                else
                {
                    cell.goal.text = Utility.ConvertToUIString(trophyCabnetController.CurrentSheepCount, true) + "/" + Utility.ConvertToUIString(trophyCabnetController.GetTrophyWoolSelectedGoal(rowtrophy), true) + string.Empty;

                    cell.sheep.SetActive(true);
                }

            }
            else
            {
                cell.border1.SetActive(false);

                // Defaults to 0 when nothing was saved, which leaves the slider empty and does not
                // mark the level discovered through progress.
                float saveLevelCount = DatabaseManager.GetFloat("TrophyCabnetSheepCountLevel" + row, 0);

                float val = saveLevelCount / trophyCabnetController.GetLevelGoal(rowtrophy);

                cell.slidervalue.value = val;

                isWoolDiscovered = val > 0;

                cell.Prevslidervalue.value = 0;

                if (rowtrophy >= trophyCabnetController.Totaltrophies())
                {
                    cell.goal.text = Language.Instance.GetText(LanguageConstants.TrophyCabnetCompleted);
                    cell.sheep.SetActive(false);
                }
                else
                {
                    cell.goal.text = Utility.ConvertToUIString(saveLevelCount, true) + "/" + Utility.ConvertToUIString(trophyCabnetController.GetTrophyWoolSelectedGoal(rowtrophy), true);

                    cell.sheep.SetActive(true);
                }

            }


            // currentTrophy shows the last trophy earned and trophy shows the next one. With 4
            // trophies, tier 2 shows sprites 1 and 2, and tier 0 shows the white placeholder and
            // sprite 0. Tier 4 or more is clamped to 3, so both show sprite 3 and the slider is
            // full. Negative tiers hide currentTrophy.
            if (rowtrophy >= 0)
            {

                if (rowtrophy >= trophyCabnetController.Totaltrophies())
                {
                    rowtrophy = trophyCabnetController.Totaltrophies() - 1;
                    cell.currentTrophy.sprite = UIIconsData.Instance.trophiesSprites[rowtrophy];
                    cell.slidervalue.value = 1;
                    isWoolDiscovered = true;
                    cell.currentTrophy.gameObject.SetActive(true);


                }
                else if (rowtrophy > 0)
                {
                    cell.currentTrophy.sprite = UIIconsData.Instance.trophiesSprites[rowtrophy - 1];
                    isWoolDiscovered = true;
                    cell.currentTrophy.gameObject.SetActive(true);

                }
                else
                {
                    cell.currentTrophy.sprite = trophyCabnetRefs.whiteTrophyImage;
                }

                cell.trophy.sprite = UIIconsData.Instance.trophiesSprites[rowtrophy];
            }
            else
            {
                cell.currentTrophy.gameObject.SetActive(false);
            }

            // Shows the golden or spirit wool icon for this level's reward currency; any type
            // other than GoldenWool shows spirit wool.
            if (trophyCabnetController.GetSelectedRewardType(row) == RewardType.GoldenWool)
            {
                cell.SpiritWoolImg.SetActive(false);
                cell.GoldenWoolImg.SetActive(true);
            }
            else
            {
                cell.SpiritWoolImg.SetActive(true);
                cell.GoldenWoolImg.SetActive(false);
            }


            // The lock overlay is removed when the level is discovered, has progress or a trophy,
            // or the player's wool level has reached it.
            if (levelProgressionController.IsDiscovered(row) || isWoolDiscovered || levelProgressionController.WoolLevel >= row)
            {
                cell.woolLevelOverlay.SetActive(false);
            }
            else
            {
                cell.woolLevelOverlay.SetActive(true);
            }

            return cell;
        }
    }
}
