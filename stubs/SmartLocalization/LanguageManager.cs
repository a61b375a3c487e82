// Replacement for SmartLocalization's LanguageManager: the texts of one language at a time, read
// from Resources/Localization/Language.<code>.resx beside the program ("en" at first).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace SmartLocalization
{
    public class LanguageManager
    {
        static LanguageManager instance;
        Dictionary<string, string> texts;

        LanguageManager()
        {
            Load("en");
        }

        public static LanguageManager Instance => instance ??= new LanguageManager();
        public static bool HasInstance => instance != null;

        public event Action<LanguageManager> OnChangeLanguage;

        public string GetTextValue(string key) => texts.TryGetValue(key, out string value) ? value : null;

        public void ChangeLanguage(string languageCode)
        {
            Load(languageCode);
            OnChangeLanguage?.Invoke(this);
        }

        void Load(string languageCode)
        {
            XDocument file = XDocument.Load(Path.Combine(AppContext.BaseDirectory, "Resources", "Localization", "Language." + languageCode + ".resx"));
            texts = file.Root.Elements("data").ToDictionary(data => (string)data.Attribute("name"), data => (string)data.Element("value"));
        }
    }
}
