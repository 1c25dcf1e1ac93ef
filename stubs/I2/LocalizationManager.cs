// Stand-in for I2 Localization (I2.Loc): LocalizationManager and ScriptLocalization look terms up
// in the plain terms file Resources/I2Terms.json (a JSON object: language name -> {term: text});
// a term missing there, or with no file, reads as the term itself. {[NAME]} parameters are
// replaced from LocalizationParamsManager components. No right-to-left shaping is done.
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace I2.Loc
{
    public static class LocalizationManager
    {
        // Language names and their codes, for the languages a terms file is likely to name; any
        // other language's code is its name.
        static readonly Dictionary<string, string> codes = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "English", "en" }, { "French", "fr" }, { "German", "de" }, { "Spanish", "es" },
            { "Italian", "it" }, { "Portuguese", "pt" }, { "Portuguese (Brazil)", "pt-BR" },
            { "Russian", "ru" }, { "Japanese", "ja" }, { "Korean", "ko" }, { "Chinese", "zh" },
            { "Chinese (Simplified)", "zh-CN" }, { "Chinese (Traditional)", "zh-TW" },
            { "Dutch", "nl" }, { "Polish", "pl" }, { "Turkish", "tr" }, { "Swedish", "sv" },
            { "Danish", "da" }, { "Norwegian", "no" }, { "Finnish", "fi" }, { "Czech", "cs" },
            { "Hungarian", "hu" }, { "Greek", "el" }, { "Ukrainian", "uk" }, { "Arabic", "ar" },
            { "Hebrew", "he" }, { "Hindi", "hi" }, { "Thai", "th" }, { "Vietnamese", "vi" },
            { "Indonesian", "id" },
        };

        static TextAsset loadedAsset;
        static readonly List<string> languages = new List<string>();
        static readonly Dictionary<string, Dictionary<string, string>> terms = new Dictionary<string, Dictionary<string, string>>();
        static string currentLanguage;

        /// <summary>Raised when the language changes, so every Localize shows the new language.</summary>
        public static event Action OnLocalizeEvent;

        /// <summary>
        /// The language shown: at first English when the terms file has it (or names no language),
        /// else the file's first language. Any language name can be set; one the file lacks shows
        /// the terms themselves.
        /// </summary>
        public static string CurrentLanguage
        {
            get
            {
                Load();
                if (currentLanguage == null) currentLanguage = languages.Count == 0 || languages.Contains("English") ? "English" : languages[0];
                return currentLanguage;
            }
            set
            {
                if (string.IsNullOrEmpty(value) || value == CurrentLanguage) return;
                currentLanguage = value;
                OnLocalizeEvent?.Invoke();
            }
        }

        /// <summary>The current language's code ("en" for English); setting a code picks that language.</summary>
        public static string CurrentLanguageCode
        {
            get { return CodeOf(CurrentLanguage); }
            set
            {
                if (string.IsNullOrEmpty(value)) return;
                Load();
                foreach (string language in languages)
                {
                    if (string.Equals(CodeOf(language), value, StringComparison.OrdinalIgnoreCase))
                    {
                        CurrentLanguage = language;
                        return;
                    }
                }
                foreach (KeyValuePair<string, string> pair in codes)
                {
                    if (string.Equals(pair.Value, value, StringComparison.OrdinalIgnoreCase))
                    {
                        CurrentLanguage = pair.Key;
                        return;
                    }
                }
            }
        }

        static string CodeOf(string language)
        {
            return codes.TryGetValue(language, out string code) ? code : language;
        }

        /// <summary>
        /// The term's text in the current language (or overrideLanguage), the term itself when the
        /// terms file lacks it, "" for no term. With applyParameters, the {[NAME]} parameters of
        /// the LocalizationParamsManagers on localParametersRoot are filled in. The right-to-left
        /// options change nothing.
        /// </summary>
        public static string GetTranslation(string term, bool fixForRTL = true, int maxLineLengthForRTL = 0, bool ignoreRTLnumbers = true, bool applyParameters = false, GameObject localParametersRoot = null, string overrideLanguage = null)
        {
            if (string.IsNullOrEmpty(term)) return "";
            string language = string.IsNullOrEmpty(overrideLanguage) ? CurrentLanguage : overrideLanguage;
            Load();
            string translation = term;
            if (terms.TryGetValue(language, out Dictionary<string, string> table) && table.TryGetValue(term, out string found) && found != null)
            {
                translation = found;
            }
            if (applyParameters && localParametersRoot != null)
            {
                foreach (LocalizationParamsManager parameters in localParametersRoot.GetComponents<LocalizationParamsManager>())
                {
                    translation = parameters.ApplyTo(translation);
                }
            }
            return translation;
        }

        /// <summary>Reads the terms file, again whenever Resources hands back another asset.</summary>
        static void Load()
        {
            TextAsset asset = Resources.Load<TextAsset>("I2Terms");
            if (ReferenceEquals(asset, loadedAsset)) return;
            loadedAsset = asset;
            languages.Clear();
            terms.Clear();
            string json = asset == null ? "" : asset.text;
            if (string.IsNullOrWhiteSpace(json)) return;
            foreach (JProperty language in JObject.Parse(json).Properties())
            {
                var table = new Dictionary<string, string>();
                if (language.Value is JObject entries)
                {
                    foreach (JProperty entry in entries.Properties()) table[entry.Name] = entry.Value.Type == JTokenType.Null ? null : entry.Value.ToString();
                }
                languages.Add(language.Name);
                terms[language.Name] = table;
            }
        }
    }

    public static class ScriptLocalization
    {
        /// <summary>The term's text in the current language; see LocalizationManager.GetTranslation.</summary>
        public static string Get(string term, bool fixForRTL = true, int maxLineLengthForRTL = 0, bool ignoreRTLnumbers = true, bool applyParameters = false, GameObject localParametersRoot = null, string overrideLanguage = null)
        {
            return LocalizationManager.GetTranslation(term, fixForRTL, maxLineLengthForRTL, ignoreRTLnumbers, applyParameters, localParametersRoot, overrideLanguage);
        }
    }
}
