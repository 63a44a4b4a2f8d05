using System.Collections.Generic;
using UnityEngine;

namespace Velvomex.Renrevel
{
    /// <summary>
    /// The game's texts, read once from Resources/Language ("Key=Text" a line). A key that the
    /// file lacks comes back as itself.
    /// </summary>
    public class Language
    {
        static Language instance;
        Dictionary<string, string> texts = new Dictionary<string, string>();

        public static Language Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new Language();
                }
                return instance;
            }
        }

        Language()
        {
            foreach (string line in Resources.Load<TextAsset>("Language").text.Split('\n'))
            {
                int split = line.IndexOf('=');
                if (split > 0)
                {
                    texts[line.Substring(0, split).Trim()] = line.Substring(split + 1).Trim();
                }
            }
        }

        public string GetText(string key)
        {
            string text;
            return texts.TryGetValue(key, out text) ? text : key;
        }
    }
}
