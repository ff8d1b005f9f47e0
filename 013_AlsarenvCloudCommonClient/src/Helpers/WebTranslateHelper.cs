/*
 * Maps language names to culture codes and translates keys through one ConfigManager per
 * registered language. It reads the Languages section and turns the literal text \r\n into real
 * line breaks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alsaren.IUS.Common.Configuration;

namespace Alsaren.vCloud.Common.Client.Helpers
{
    public class WebTranslateHelper
    {
        public const string ChineseLanguageKey = "Chinese";
        public const string EnglishLanguageKey = "English";
        public static string[] SupportedLanguages => DefaultNls.Keys.ToArray();
        private static readonly Dictionary<string, string> DefaultNls =
            new Dictionary<string, string>()
            {
                {ChineseLanguageKey, "zh-CN"},
                {EnglishLanguageKey, "en-US"}
            };
        public static readonly Dictionary<string, string> CultureToLanguage = new Dictionary<string, string>();
        private static readonly Dictionary<string, ConfigManager> ConfigManagers = new Dictionary<string, ConfigManager>();
        /// <summary>
        /// Runs after the static field initializers, so DefaultNls is already filled; builds the
        /// reverse map in lower case, such as zh-cn to Chinese.
        /// </summary>
        static WebTranslateHelper()
        {
            foreach (var nl in DefaultNls)
            {
                CultureToLanguage[nl.Value.ToLower()] = nl.Key;
            }
        }
        public static void AddLanguageResource(string language, string resource)
        {
            // The first resource added for a language is kept; later ones for the same language
            // are ignored.
            if (!ConfigManagers.ContainsKey(language))
                ConfigManagers.Add(language, new ConfigManager(resource));
        }

        public static string Translate(string key, string language=null)
        {
            // The lookup always uses the English resource; the language argument is not read.
            string language_OwnLogic = EnglishLanguageKey;
            ConfigManager configManager = null;
            if (ConfigManagers.ContainsKey(language_OwnLogic))
                configManager = ConfigManagers[language_OwnLogic];
            if (string.IsNullOrEmpty(key))
                return string.Empty;
            var v = configManager?.GetValue("Languages", key, string.Empty);
            // With no English resource registered, or no value for the key, the key itself is
            // returned.
            if (string.IsNullOrEmpty(v))
                return key;
            return v.Replace(@"\r\n", Environment.NewLine);
        }
    }
}
