using Velvomex.Renrevel.Database;
using Velvomex.Renrevel.Utils;

namespace Velvomex.Renrevel.LevelProgression
{
    /// <summary>
    /// The player's wool level and its progress, read from the saved game.
    /// </summary>
    public class LevelProgressionController
    {
        public int WoolLevel
        {
            get { return DatabaseManager.GetInt(Constants.WoolLevel, 1); }
        }

        /// <summary>
        /// The current level's progress, 0 to 100, as saved under MissionPercentageKey.
        /// </summary>
        public float GetLevelProgressInPercentage()
        {
            return DatabaseManager.GetFloat(Constants.MissionPercentageKey, 0);
        }

        /// <summary>
        /// Levels up to the highest one reached (HighestWoolLevelDiscovered, or the current level
        /// when that is not saved) are discovered.
        /// </summary>
        public bool IsDiscovered(int level)
        {
            return level <= DatabaseManager.GetInt(Constants.HighestWoolLevelDiscovered, WoolLevel);
        }
    }
}
