/*
 * Holds configuration as a two-level dictionary that maps a section name to keys and their string
 * values. GetValue reads from it, and the explicitly implemented IConfigUpdater members change it.
 * The constructor that takes content fills the dictionary from the JSON language format via
 * ConfigLoader. GetSections parses INI-style text but returns the sections without storing them.
 * Both Save overloads write the INI-style layout that LoadConfig reads, either for the given
 * sections or for the stored dictionary.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Alsaren.IUS.Common.Configuration
{
    public class ConfigManager : IConfigUpdater
    {
        /// <summary>
        /// Uses the default case-sensitive string comparer, so Main and main are different
        /// sections.
        /// </summary>
        private readonly Dictionary<string, Dictionary<string, string>> _sections = new Dictionary<string, Dictionary<string, string>>();

        public ConfigManager()
        {

        }

        public ConfigManager(string content)
        {
           var sections = LoadLanguageSections(content);

            foreach (var section in sections)
            {
                // A repeated section name replaces the earlier section's dictionary instead of
                // merging into it.
                this._sections[section.Name] = new Dictionary<string, string>();

                foreach (var item in section.Items)
                {
                    this._sections[section.Name][item.Key] = item.Value;
                }
            
            }
        }

        private List<ConfigSection> LoadLanguageSections(string content)
        {
            ConfigLoader configLoader = new ConfigLoader();

            return configLoader.LoadLanguageConfig(content);
        }

        /// <summary>
        /// The parsed sections are not added to the stored dictionary, so GetValue does not see
        /// them.
        /// </summary>
        public IEnumerable<ConfigSection> GetSections(string content)
        {
            return LoadSections(content);
        }

        private List<ConfigSection> LoadSections(string content)
        {
            ConfigLoader configLoader = new ConfigLoader();
            return configLoader.LoadConfig(content);
        }

        /// <summary>
        /// Get configuration data by assigned name.
        /// </summary>
        /// <typeparam name="T">Config value type.</typeparam>
        /// <param name="section">Config section name.</param>
        /// <param name="key">Config key name.</param>
        /// <param name="defaultValue">Default config value.</param>
        /// <returns>Config value. If the assigned config does not exist, the default value returned.</returns>
        public T GetValue<T>(string section, string key, T defaultValue)
        {
            Dictionary<string, string> configSection;
            string value;
            Type type = typeof (T);
            if (_sections.TryGetValue(section, out configSection))
            {
                if (configSection.TryGetValue(key, out value))
                {
                    // Strings are returned as stored. For bool, "1" gives true and "0" gives
                    // false, while text such as "True" falls through to Convert.ChangeType. Every
                    // other type goes through ChangeType, which throws on unparsable text instead
                    // of returning the default.
                    if (type == typeof (string))
                    {
                        return (T) (object) value;
                    }
                    if (type == typeof (bool))
                    {
                        if (value == "0" || value == "1")
                        {
                            return (T) (object) (value != "0");
                        }
                    }
                    return (T) Convert.ChangeType(value, typeof (T));
                }
            }
            // Only a missing section or a missing key yields defaultValue.
            return defaultValue;
        }

        /// <summary>
        /// Creates the section and the key on first use. The value is stored through ToString; null
        /// is stored as null, which Save writes as an empty value.
        /// </summary>
        void IConfigUpdater.SetValue<T>(string section, string key, T value)
        {
            Dictionary<string, string> configSection;
            if (!_sections.TryGetValue(section, out configSection))
            {
                configSection = new Dictionary<string, string>();
                _sections.Add(section, configSection);
            }
            string currentValue;
            if (!configSection.TryGetValue(key, out currentValue))
            {
                configSection.Add(key, null);
            }
            configSection[key] = value != null ? value.ToString() : null;
        }

        void IConfigUpdater.Save(Stream stream, IEnumerable<ConfigSection> sections)
        {
            // Disposing the writer also closes the caller's stream, so the stream cannot be reused
            // afterwards.
            using (StreamWriter writer = new StreamWriter(stream))
            {
                foreach (ConfigSection section in sections)
                {
                    writer.WriteLine("[" + section.Name + "]");
                    foreach (KeyValuePair<string, string> pair in section.Items)
                    {
                        // Spaces around '=' are trimmed off again by the loader when the file is
                        // read back.
                        writer.WriteLine(pair.Key + " = " + pair.Value);
                    }
                }
                writer.Flush();
            }
        }

        void IConfigUpdater.Save(Stream stream)
        {
            using (StreamWriter writer = new StreamWriter(stream))
            {
                foreach (KeyValuePair<string, Dictionary<string, string>> section in _sections)
                {
                    writer.WriteLine("[" + section.Key + "]");
                    foreach (KeyValuePair<string, string> pair in section.Value)
                    {
                        writer.WriteLine(pair.Key + " = " + pair.Value);
                    }
                }
                writer.Flush();
            }
        }
    }
}
