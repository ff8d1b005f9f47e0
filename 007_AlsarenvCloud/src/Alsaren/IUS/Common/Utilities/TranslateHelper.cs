/*
 * Looks up display text by key for one active language, falling back to English text and then to
 * the key itself. The static constructor maps the current OS culture to one of four language keys.
 * Callers register one resource per language, and a ConfigManager built from that resource answers
 * lookups in its "Languages" section. Managers are created when the language is set, or lazily on
 * the first Translate or UpdateTranslation.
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
        // 葡萄牙语
        public const string PortugueseLanguageKey = "Portuguese";

        // 罗马尼亚
        public const string RomanianLanguageKey = "Romanian";

        /// <summary>
        /// Static field initializers run before this body, so the dictionaries are ready here. The
        /// reverse map turns "zh-cn" into Chinese, "en-us" into English, and so on.
        /// </summary>
        static TranslateHelper()
        {
            foreach (var nl in DefaultNls)
            {
                CultureToLanguage[nl.Value.ToLower()] = nl.Key;
            }

            var currentCultureName = CultureInfo.CurrentCulture.Name.ToLower();
            _currentCultureName = currentCultureName;
            // Folds culture variants onto mapped names. For example, "pt-br" becomes Portuguese,
            // while "zh-tw" or "de-de" finds no entry and falls back to English. The raw name is
            // kept for IsChineseCultureInfo.
            if (currentCultureName == "zh-sg")
                currentCultureName = "zh-cn";
            if (currentCultureName.StartsWith("pt")) // 葡萄牙语
                currentCultureName = "pt-pt";
            if (currentCultureName.StartsWith("ro")) // 罗马尼亚
                currentCultureName = "ro-ro";

            // Assigning through the property also runs Initialize, but no resources are registered
            // yet, so nothing loads here.
            CurrentLanguage = CultureToLanguage.ContainsKey(currentCultureName) ? CultureToLanguage[currentCultureName] : EnglishLanguageKey;
        }

        public static string GetDefaultSystemLanguage()
        {
            var currentCultureName = CultureInfo.CurrentCulture.Name.ToLower();

            // No folding is applied here, so "pt-br" gives English even though the constructor
            // maps it to Portuguese.
            return CultureToLanguage.ContainsKey(currentCultureName) ? CultureToLanguage[currentCultureName] : EnglishLanguageKey;
        }

        private static ConfigManager _languageManager;
        private static ConfigManager _defaultLanguageManager;

        public static string[] SupportedLanguages => DefaultNls.Keys.ToArray();

        private static readonly Dictionary<string, string> DefaultNls = new Dictionary<string, string>
        {
            { ChineseLanguageKey, "zh-CN" },
            { EnglishLanguageKey, "en-US" },
            {PortugueseLanguageKey,"pt-PT" },
    
            {RomanianLanguageKey,"ro-RO" } // 跟Portuguese 相同处理
        };

        public static readonly List<string> XingLingHuiServerRegion = new List<string>()
        {

            "as", "bn", "bo", "brx", "dv", "dz", "ee", "en-hk", "en-id", "en-in", "en-mo", "en-my", "en-ph",
            "en-pk", "en-sg", "fil", "gu", "hi", "id", "ja", "jv", "jv-java", "jv-latn", "km", "kn", "ko",
            "ks", "ks-arab", "ks-deva", "ksb", "ky", "lo", "ml", "mn", "mn-cyrl", "mn-mong", "mni", "mr", "ms",
            "my", "ne", "or", "pa", "pa-arab", "ps", "sa", "sd", "sd-arab", "sd-deva", "si", "ta", "te", "th",
            "ug", "ur", "vi", "zh", "zh-hans", "zh-hant", "zh-chs", "zh-cht", "zh-cn", "zh-sg", "zh-tw", "zh-hk",
            "zh-mo"
        };

        private static readonly Dictionary<string, string> CultureToLanguage = new Dictionary<string, string>();
        private static readonly Dictionary<string, string> LanguageResources = new Dictionary<string, string>();

        public static void AddLanguageResource(string language, string resource)
        {
            // The first resource registered for a language wins, and later calls for that language
            // are ignored.
            if (!LanguageResources.Keys.Contains(language))
                LanguageResources.Add(language, resource);
        }

        /// <summary>
        /// Matches the raw lowercased culture name exactly against the list, or by its "zh" or "ro"
        /// prefix. For example, "en-in" gives Chinese, "ro-md" gives Romania and "en-us" gives
        /// English.
        /// </summary>
        public static LanguageEnum IsChineseCultureInfo()
        {
            //  兼容杏聆荟服务器，如果支持的区域即选择中文按中文显示
            if (_currentCultureName.StartsWith("zh") || XingLingHuiServerRegion.Contains(_currentCultureName))
                return LanguageEnum.Chinese;
            else if (_currentCultureName.StartsWith("ro"))
                return LanguageEnum.Romania;
            else return LanguageEnum.English;
        }

        public static void Initialize(string languageName)
        {

            CurrentLanguage = languageName;
            LoadTranslationResource();
        }

        private static void LoadTranslationResource()
        {
            // Does nothing when the current language has no registered resource. For a language
            // other than English, it also loads the English resource as the fallback.
            if (LanguageResources.ContainsKey(CurrentLanguage))
            {
                _languageManager = new ConfigManager(LanguageResources[CurrentLanguage]);

                if (CurrentLanguage != EnglishLanguageKey)
                    _defaultLanguageManager = new ConfigManager(LanguageResources[EnglishLanguageKey]);
            }
        }

        private static string _currentLanguage;
        private static string _currentCultureName;
        public static string CurrentLanguage
        {
            get
            {
                return _currentLanguage;
            }
            set
            {
                // The setter and Initialize call each other, and this inequality check ends the
                // loop because Initialize assigns the same value back.
                if (_currentLanguage != value)
                {
                    _currentLanguage = value;
                    Initialize(_currentLanguage);
                }
            }
        }

        /// <summary>
        /// 更新翻译
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public static void UpdateTranslation(string key, string value)
        {
            if (_languageManager == null)
            {
                if (LanguageResources.ContainsKey(CurrentLanguage))
                {
                    _languageManager = new ConfigManager(LanguageResources[CurrentLanguage]);
                }
            }

            // Writes only to the current language's manager. An empty key, or a missing manager,
            // means nothing is written.
            if (!string.IsNullOrEmpty(key))
                ((IConfigUpdater)_languageManager)?.SetValue("Languages", key, value);
        }

        public static string Translate(string key)
        {
            if (_languageManager == null)
            {
                if (LanguageResources.ContainsKey(CurrentLanguage))
                {
                    _languageManager = new ConfigManager(LanguageResources[CurrentLanguage]);
                }
                // This lazy path loads the English fallback only when an English resource has been
                // registered.
                if (LanguageResources.ContainsKey(EnglishLanguageKey) && CurrentLanguage != EnglishLanguageKey)
                {
                    _defaultLanguageManager = new ConfigManager(LanguageResources[EnglishLanguageKey]);
                }
            }
            if (string.IsNullOrEmpty(key))
                return string.Empty;
            else
            {
                var trResult = _languageManager?.GetValue("Languages", key, string.Empty);
                // Missing and empty values both fall through, first to English and then to the
                // key. For example, Translate("Save") returns "Save" when neither manager has an
                // entry for it.
                if (string.IsNullOrEmpty(trResult))
                {
                    trResult = _defaultLanguageManager?.GetValue("Languages", key, string.Empty);
                    if (string.IsNullOrEmpty(trResult))
                        return key;
                }
                // Turns the literal backslash-r-backslash-n text stored in a value into a real
                // line break.
                return trResult.Replace("\\r\\n", Environment.NewLine);
            }
        }
    }
}
