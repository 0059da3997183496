// Stands in for I2 Localization's LocalizationManager: terms read from Resources/I2Languages.json.
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

namespace I2.Loc
{
    public delegate void OnLocalizeCallback();

    public static class LocalizationManager
    {
        const string DefaultLanguage = "en";

        static string languageCode = DefaultLanguage;
        static Dictionary<string, Dictionary<string, string>> terms;

        static LocalizationManager() { EngineLoop.OnReset += () => languageCode = DefaultLanguage; }

        public static event OnLocalizeCallback OnLocalizeEvent;

        /// <summary>Changing the language re-localizes: OnLocalizeEvent is raised.</summary>
        public static string CurrentLanguageCode
        {
            get => languageCode;
            set
            {
                if (languageCode == value) return;
                languageCode = value;
                OnLocalizeEvent?.Invoke();
            }
        }

        /// <summary>The term in the current language, else in English, else the term's own name.</summary>
        public static string GetTermTranslation(string term)
        {
            terms ??= JsonSerializer.Deserialize<Dictionary<string, Dictionary<string, string>>>(Resources.Load<TextAsset>("I2Languages").text);
            foreach (var code in new[] { languageCode, DefaultLanguage })
                if (terms.TryGetValue(code, out var language) && language.TryGetValue(term, out var text)) return text;
            return term;
        }
    }
}
