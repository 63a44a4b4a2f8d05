/*
 * Thin wrappers over PlayerPrefs, one getter and one setter per stored type; each getter returns
 * the given default when the key is absent. Booleans are stored as ints.
 */
using UnityEngine;

namespace Velvomex.Renrevel.Database
{
    /// <summary>
    /// The saved game, kept in PlayerPrefs. A bool is stored as the int 1 or 0.
    /// </summary>
    public static class DatabaseManager
    {
        public static bool GetBool(string key, bool defaultValue)
        {
            // The default is mapped to 1 or 0 first, so an absent key gives defaultValue back. Any
            // stored int other than 1, such as 2, reads as false.
            return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) == 1;
        }

        public static void SetBool(string key, bool value)
        {
            PlayerPrefs.SetInt(key, value ? 1 : 0);
        }

        public static int GetInt(string key, int defaultValue)
        {
            return PlayerPrefs.GetInt(key, defaultValue);
        }

        public static void SetInt(string key, int value)
        {
            PlayerPrefs.SetInt(key, value);
        }

        public static float GetFloat(string key, float defaultValue)
        {
            return PlayerPrefs.GetFloat(key, defaultValue);
        }

        public static void SetFloat(string key, float value)
        {
            PlayerPrefs.SetFloat(key, value);
        }

        public static string GetString(string key, string defaultValue)
        {
            return PlayerPrefs.GetString(key, defaultValue);
        }

        public static void SetString(string key, string value)
        {
            PlayerPrefs.SetString(key, value);
        }
    }
}
