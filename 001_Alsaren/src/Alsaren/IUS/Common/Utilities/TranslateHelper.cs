/*
 * Static lookup of UI strings for one current language, with English as the fallback. The static
 * constructor maps the OS culture to one of four language keys. Callers register one resource per
 * language with AddLanguageResource, and ConfigManager instances are built from those resources
 * and read from the "Languages" section. Setting CurrentLanguage rebuilds the managers only if
 * that language already has a registered resource. Otherwise, Translate and UpdateTranslation
 * build them lazily on first use, as long as no manager exists yet.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Alsaren.IUS.Common.Configuration;

namespace Alsaren.IUS.Common.Utilities
{
    public class TranslateHelper
    {
        public const string ChineseLanguageKey = "Chinese";
        public const string EnglishLanguageKey = "English";
        public const string PortugueseLanguageKey = "Portuguese";
        public const string RomanianLanguageKey = "Romanian";

        private static ConfigManager _languageManager;
        private static ConfigManager _defaultLanguageManager;

        private static string _currentLanguage;
        private static string _currentCultureName;

        private static readonly Dictionary<string, string> DefaultNls = new Dictionary<string, string>
        {
            { ChineseLanguageKey, "zh-CN"},
            { EnglishLanguageKey, "en-US"},
            { PortugueseLanguageKey, "pt-PT"},
            { RomanianLanguageKey, "ro-RO"}
        };

        public static string[] SupportedLanguages => DefaultNls.Keys.ToArray();

        public static string CurrentLanguage
        {
            get => _currentLanguage;
            set
            {
                if (_currentLanguage != value)
                {
                    _currentLanguage = value;
                    Initialize(_currentLanguage);
                }
            }
        }

        /// <summary>
        /// Lowercase culture names that IsChineseCultureInfo compares by exact match.
        /// </summary>
        public static readonly List<string> SeldaFenServerRegion = new List<string>
        {
            "as", // Assamese
            "bn", // Bengali
            "bo", // Tibetan
            "brx", // Bodo
            "dv", // Divehi
            "dz", // Dzongkha
            "ee", // Ewe
            "en-hk", "en-id", "en-in", "en-mo", "en-my", "en-ph", "en-pk", "en-sg", // English subcontinent
            "fil", // Filipino
            "gu", // Gujarati
            "hi", // Hindi
            "id", // Indonesian
            "ja", // Japanese
            "jv", "jv-java", "jv-latn", // Javanese subcontinent
            "km", // Khmer
            "kn", // Kannada
            "ko", // Korean
            "ks", "ks-arab", "ks-deva", // Kashmiri subcontinent
            "ksb", // Shambala
            "ky", // Kyrgyz
            "lo", // Lao
            "ml", // Malayalam
            "mn", "mn-cyrl", "mn-mong", // Mongolian subcontinent
            "mni", // Manipuri
            "mr", // Marathi
            "ms", // Malay
            "my", // Burmese
            "ne", // Nepali
            "or", // Oriya
            "pa", "pa-arab", // Punjabi subcontinent
            "ps", // Pashto
            "sa", // Sanskrit
            "sd", "sd-arab", "sd-deva", // Sindhi subcontinent
            "si", // Sinhala
            "ta", // Tamil
            "te", "th", "ug", "ur", "vi",
            "zh", "zh-hans", "zh-hant", "zh-chs", "zh-cht", "zh-cn", "zh-sg", "zh-tw", "zh-hk", "zh-mo"
        };

        private static readonly Dictionary<string, string> CultureToLanguage = new Dictionary<string, string>();
        private static readonly Dictionary<string, string> LanguageResources = new Dictionary<string, string>();

        static TranslateHelper()
        {
            foreach (var ele in DefaultNls)
            {
                // Keys are lowercased culture names, for example "zh-cn" maps to Chinese, so every
                // lookup must lowercase the name first.
                CultureToLanguage[ele.Value.ToLower()] = ele.Key;
            }

            var cultureName = CultureInfo.CurrentCulture.Name.ToLower();
            // The lowercased name is stored before the adjustments below; IsChineseCultureInfo
            // reads this unadjusted value.
            _currentCultureName = cultureName;
            // Some cultures are folded together before lookup. Example: pt-BR becomes pt-br, then
            // pt-pt, then Portuguese; fr-FR matches no key and falls back to English.
            if (cultureName == "zh-sg")
            {
                cultureName = "zh-cn";
            }
            if (cultureName.StartsWith("pt"))
            {
                cultureName = "pt-pt";
            }
            if (cultureName.StartsWith("ro"))
            {
                cultureName = "ro-ro";
            }
            CurrentLanguage = CultureToLanguage.ContainsKey(cultureName) ?
                CultureToLanguage[cultureName] :
                EnglishLanguageKey;
        }

        /// <summary>
        /// No folding is applied here, so pt-BR and zh-SG both return English, unlike in the static
        /// constructor.
        /// </summary>
        public static string GetDefaultSystemLanguage()
        {
            var cultureName = CultureInfo.CurrentCulture.Name.ToLower();
            if (!CultureToLanguage.ContainsKey(cultureName))
            {
                return EnglishLanguageKey;
            }
            return CultureToLanguage[cultureName];
        }

        /// <summary>
        /// The first resource registered for a language is kept and later ones for the same key are
        /// ignored; managers that were already built are not rebuilt.
        /// </summary>
        public static void AddLanguageResource(string language, string resource)
        {
            if (!LanguageResources.Keys.Contains(language))
            {
                LanguageResources.Add(language, resource);
            }
        }

        /// <summary>
        /// Uses the OS culture captured at startup, not CurrentLanguage. Any zh culture, or an
        /// exact entry in SeldaFenServerRegion, returns Chinese, so "ja" returns Chinese while
        /// "ja-jp" returns English, because the list holds only "ja".
        /// </summary>
        public static LanguageEnum IsChineseCultureInfo()
        {
            if (_currentCultureName.StartsWith("zh") || SeldaFenServerRegion.Contains(_currentCultureName))
            {
                return LanguageEnum.Chinese;
            }
            else if (_currentCultureName.StartsWith("ro"))
            {
                return LanguageEnum.Romania;
            }
            else
            {

                return LanguageEnum.English;
            }
        }

        /// <summary>
        /// When called directly with a new language, the setter calls back into Initialize, so
        /// resources load twice; the nested assignment sets an equal value, which ends the
        /// recursion.
        /// </summary>
        public static void Initialize(string languageName)
        {
            CurrentLanguage = languageName;
            LoadTranslationResource();
        }

        /// <summary>
        /// If no resource is registered for the current language, the existing managers stay as
        /// they are. The English fallback is built only when the current language is not English.
        /// </summary>
        private static void LoadTranslationResource()
        {
            if (LanguageResources.ContainsKey(CurrentLanguage))
            {
                _languageManager = new ConfigManager(LanguageResources[CurrentLanguage]);

                if (CurrentLanguage != EnglishLanguageKey && LanguageResources.ContainsKey(EnglishLanguageKey))
                {
                    _defaultLanguageManager = new ConfigManager(LanguageResources[EnglishLanguageKey]);
                }
            }
        }

        /// <summary>
        /// Builds the manager lazily, as Translate does, then writes the value into the "Languages"
        /// section through IConfigUpdater. An empty key, or a language with no resource, does
        /// nothing.
        /// </summary>
        public static void UpdateTranslation(string key, string value)
        {
            if (_languageManager == null && LanguageResources.ContainsKey(CurrentLanguage))
            {
                _languageManager = new ConfigManager(LanguageResources[CurrentLanguage]);
            }

            if (!string.IsNullOrEmpty(key) && _languageManager != null)
            {
                ((IConfigUpdater)_languageManager).SetValue("Languages", key, value);
            }
        }

        public static string Translate(string key)
        {
            // This lazy path covers resources registered after the language was set. It runs only
            // while _languageManager is null, so after that only LoadTranslationResource rebuilds
            // the managers.
            if (_languageManager == null)
            {
                if (LanguageResources.ContainsKey(CurrentLanguage))
                {
                    _languageManager = new ConfigManager(LanguageResources[CurrentLanguage]);
                }

                if (LanguageResources.ContainsKey(EnglishLanguageKey) && CurrentLanguage != EnglishLanguageKey)
                {
                    _defaultLanguageManager = new ConfigManager(LanguageResources[EnglishLanguageKey]);
                }
            }

            if (string.IsNullOrEmpty(key))
            {
                return string.Empty;
            }

            // Lookup order is the current language, then English, then the key itself; for
            // example, a key missing from both resources is returned unchanged.
            var value = _languageManager?.GetValue("Languages", key, string.Empty);

            if (string.IsNullOrEmpty(value))
            {
                value = _defaultLanguageManager?.GetValue("Languages", key, string.Empty);
                if (string.IsNullOrEmpty(value))
                {
                    return key;
                }
            }

            // Replaces the literal text backslash-r backslash-n stored in a resource with the
            // platform newline.
            return value.Replace("\\r\\n", Environment.NewLine);
        }
    }
}
