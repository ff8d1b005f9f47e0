/*
 * Holds configuration values as section and key strings. The content constructor fills them from
 * JSON language items, so lookups then find keys under the section Languages. GetSections parses
 * INI-style text and returns it without storing it. Values are read with type conversion through
 * GetValue and changed through the explicit IConfigUpdater members. They are written back out in
 * the same INI-style layout the loader reads.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Alsaren.IUS.Common.Configuration
{
    public class ConfigManager : IConfigUpdater
    {
        private readonly Dictionary<string, Dictionary<string, string>> _sections =
            new Dictionary<string, Dictionary<string, string>>();

        public ConfigManager()
        {

        }

        public ConfigManager(string content)
        {
            var sections = LoadLanguageSections(content);
            foreach (var section in sections)
            {
                // A later section with the same name replaces the earlier one's keys.
                _sections[section.Name] = new Dictionary<string, string>();
                foreach (var keyValuePair in section.Items)
                {
                    _sections[section.Name][keyValuePair.Key] = keyValuePair.Value;
                }
            }
        }

        private List<ConfigSection> LoadLanguageSections(string content)
        {
            var configLoader = new ConfigLoader();
            return configLoader.LoadLanguageConfig(content);
        }

        public IEnumerable<ConfigSection> GetSections(string content)
        {
            return LoadSections(content);
        }

        private List<ConfigSection> LoadSections(string content)
        {
            var configLoader = new ConfigLoader();
            return configLoader.LoadConfig(content);
        }

        public T GetValue<T>(string section, string key, T defaultValue)
        {
            var type = typeof(T);
            if (_sections.TryGetValue(section, out var d) && d.TryGetValue(key, out var v))
            {
                // Strings are returned raw. For bool, "0" gives false and "1" gives true. Other
                // text, such as "True", goes through Convert.ChangeType, which throws on values it
                // cannot convert.
                if (type == typeof(string))
                    return (T)(object)v;
                if (type == typeof(bool) && (v == "0" || v == "1"))
                    return (T)(object)(v != "0");
                return (T)Convert.ChangeType(v, type);
            }

            // Only a missing section or key yields the default; a value that is present but cannot
            // be converted throws instead.
            return defaultValue;
        }

        void IConfigUpdater.SetValue<T>(string section, string key, T value)
        {
            if (!_sections.TryGetValue(section, out var d))
            {
                d = new Dictionary<string, string>();
                _sections.Add(section, d);
            }

            if (!d.TryGetValue(key, out var _))
            {
                d.Add(key, null);
            }

            // Values are stored as their ToString text; null stays null.
            d[key] = value != null ? value.ToString() : null;
        }

        void IConfigUpdater.Save(Stream stream, IEnumerable<ConfigSection> sections)
        {
            // Disposing the StreamWriter also closes the caller's stream.
            using (var sw = new StreamWriter(stream))
            {
                foreach (var section in sections)
                {
                    sw.WriteLine("[" + section.Name + "]");
                    foreach (var keyValuePair in section.Items)
                    {
                        // Written as key = value; the loader trims the spaces around '=', so the
                        // file reads back to the same keys.
                        sw.WriteLine(keyValuePair.Key + " = " + keyValuePair.Value);
                    }
                }
                sw.Flush();
            }
        }

        void IConfigUpdater.Save(Stream stream)
        {
            using (var sw = new StreamWriter(stream))
            {
                foreach (var section in _sections)
                {
                    sw.WriteLine("[" + section.Key + "]");
                    foreach (var keyValuePair in section.Value)
                    {
                        sw.WriteLine(keyValuePair.Key + " = " + keyValuePair.Value);
                    }
                }
                sw.Flush();
            }
        }
    }
}
