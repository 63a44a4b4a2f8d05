using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace Velvomex.Renrevel.Utils
{
    public static class Utility
    {
        /// <summary>
        /// The value under key, or the type's default when the key is missing.
        /// </summary>
        public static TValue GetValue<TKey, TValue>(this Dictionary<TKey, TValue> dict, TKey key)
        {
            TValue value;
            dict.TryGetValue(key, out value);
            return value;
        }

        /// <summary>
        /// The entry for level, with level kept inside the array: below 0 gives the first entry,
        /// past the end the last.
        /// </summary>
        public static T GetObjectForLevel<T>(T[] objects, int level)
        {
            return objects[Mathf.Clamp(level, 0, objects.Length - 1)];
        }

        public static Sprite GetSpriteForLevel(Sprite[] sprites, int level)
        {
            return GetObjectForLevel(sprites, level);
        }

        static readonly string[] suffixes = { "", "K", "M", "B", "T" };

        /// <summary>
        /// Short number for the UI: 1200 gives "1.2K", 1500000 gives "1.5M". Below a thousand,
        /// wholeNumber drops the decimals ("12"); otherwise up to two are kept ("12.5").
        /// </summary>
        public static string ConvertToUIString(double number, bool wholeNumber)
        {
            int index = 0;
            while (System.Math.Abs(number) >= 1000 && index < suffixes.Length - 1)
            {
                number /= 1000;
                index++;
            }
            if (index == 0)
            {
                return wholeNumber ? System.Math.Floor(number).ToString(CultureInfo.InvariantCulture) : number.ToString("0.##", CultureInfo.InvariantCulture);
            }
            return (System.Math.Floor(number * 10) / 10).ToString("0.#", CultureInfo.InvariantCulture) + suffixes[index];
        }

        /// <summary>
        /// Parses "Key=Value;Key=Value"; empty parts are skipped and a value keeps any later '='.
        /// </summary>
        public static Dictionary<string, string> CustomStringtoDictionary(string text)
        {
            Dictionary<string, string> dict = new Dictionary<string, string>();
            foreach (string pair in text.Split(';'))
            {
                int split = pair.IndexOf('=');
                if (split > 0)
                {
                    dict[pair.Substring(0, split).Trim()] = pair.Substring(split + 1).Trim();
                }
            }
            return dict;
        }

        public static float toFloat(string value)
        {
            return float.Parse(value, CultureInfo.InvariantCulture);
        }
    }
}
