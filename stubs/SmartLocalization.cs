// Stands in for SmartLocalization's LanguageManager: loads a language's texts from
// Languages/<code>.txt in the app folder (one "Key=text" a line, \n for a line break) and raises
// OnChangeLanguage; a language with no file keeps the current texts.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace SmartLocalization
{
    public class SmartCultureInfo
    {
        public string languageCode;
    }

    public class LanguageManager
    {
        private static LanguageManager instance;
        private Dictionary<string, string> texts = new Dictionary<string, string>();

        public delegate void ChangeLanguageEventHandler(LanguageManager thisLanguageManager);
        public ChangeLanguageEventHandler OnChangeLanguage;

        public static LanguageManager Instance
        {
            get { return instance ?? (instance = new LanguageManager()); }
        }

        public static bool HasInstance
        {
            get { return instance != null; }
        }

        private static string FileOf(string languageCode)
        {
            return Path.Combine(AppContext.BaseDirectory, "Languages", languageCode + ".txt");
        }

        public void ChangeLanguage(string languageCode)
        {
            if (!File.Exists(FileOf(languageCode)))
            {
                Console.WriteLine("[Localization] no texts for " + languageCode + ", the current ones stay");
                return;
            }
            texts = new Dictionary<string, string>();
            foreach (string line in File.ReadAllLines(FileOf(languageCode)))
            {
                int split = line.IndexOf('=');
                if (split > 0)
                    texts[line.Substring(0, split)] = line.Substring(split + 1).Replace("\\n", "\n");
            }
            if (OnChangeLanguage != null)
                OnChangeLanguage(this);
        }

        public string GetTextValue(string key)
        {
            string text;
            return texts.TryGetValue(key, out text) ? text : null;
        }

        public SmartCultureInfo GetDeviceCultureIfSupported()
        {
            string language = Application.systemLanguage.ToString();
            // Only English and Polish are recognised here, while the real manager checks the
            // device language against every language the project holds.
            string code = language == "English" ? "en" : language == "Polish" ? "pl" : null;
            return code != null && File.Exists(FileOf(code)) ? new SmartCultureInfo { languageCode = code } : null;
        }
    }
}
