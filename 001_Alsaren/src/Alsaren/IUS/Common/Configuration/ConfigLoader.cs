/*
 * Parses configuration text into an ordered list of ConfigSection objects, in one of two formats.
 * LoadConfig reads INI-style text line by line: a bracketed header opens a new section and later
 * key=value lines are added to it. Each section is appended when the next header or the end of
 * input is reached. LoadLanguageConfig instead deserializes a JSON list of LanguageItem entries
 * into a single section named Languages.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Alsaren.IUS.Common.Utilities;

namespace Alsaren.IUS.Common.Configuration
{
    public class ConfigLoader
    {
        public List<ConfigSection> LoadConfig(string content)
        {
            using (StringReader sr = new StringReader(content))
            {
                return ReadText(sr, parsedLine => new ConfigSection(parsedLine));
            }
        }

        public List<ConfigSection> LoadLanguageConfig(string content)
        {
            return ReadText(content, parsedLine => new ConfigSection(parsedLine));
        }

        /// <summary>
        /// Always returns exactly one section, named Languages. An item whose key repeats an
        /// earlier one replaces it through AddItem.
        /// </summary>
        private static List<T> ReadText<T>(string content, System.Func<string, T> creator) where T : ConfigSection
        {
            List<T> configSections = new List<T>();

            T languages = creator("Languages");

            var items = JsonHelper.DeserializerJsonResult<List<LanguageItem>>(content);
            foreach (var item in items)
            {
                var value = languages.Items.FirstOrDefault(x => x.Key == item.Key);

                languages.AddItem(item.Key, item.Content);
            }

            if (languages != null) configSections.Add(languages);

            return configSections;
        }

        private static List<T> ReadText<T>(TextReader sr, System.Func<string, T> creator) where T : ConfigSection
        {
            T configSection = null;
            List<T> configSections = new List<T>();
            while (true)
            {
                string line = sr.ReadLine();
                if (line == null)
                {
                    if (configSection != null)
                        configSections.Add(configSection);
                    break;
                }

                // Only spaces and tabs are trimmed, so an indented line starting with '#' is still
                // skipped as a comment.
                line = line.Trim(' ', '\t');
                if (line.Length == 0)
                    continue;
                if (line[0] == '#')
                    continue;
                if (line.StartsWith("["))
                {
                    if (configSection != null)
                    {
                        configSections.Add(configSection);
                    }
                    // Trim removes every leading '[' and trailing ']', so "[[Main]]" also yields
                    // the name Main.
                    line = line.Trim('[', ']');
                    configSection = creator(line);
                    continue;
                }
                // Key lines that appear before the first header are dropped.
                if (configSection == null) continue;
                // The split yields at most two parts, so '=' inside a value is kept: "Url = a=b"
                // gives key Url and value a=b. A line with no '=' has no second part, so the
                // indexing below throws and the catch skips the line.
                string[] parsedLine = line.Split(new[] {'='}, 2);
                try
                {
                    var name = parsedLine[0].Trim(' ', '\t');
                    // Surrounding quotes are stripped, and the escape sequence \r\n written out as
                    // text becomes a real line break.
                    var value = parsedLine[1].Trim(' ', '\t', '"').Replace("\\r\\n", System.Environment.NewLine);
                    configSection.AddItem(name, value);
                }
                catch
                {
                    continue;
                }
            }
            return configSections;
        }
    }
}
