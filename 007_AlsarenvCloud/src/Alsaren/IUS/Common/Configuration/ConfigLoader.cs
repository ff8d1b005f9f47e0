/*
 * Parses configuration text into ConfigSection lists. The input is either INI-style text with
 * [section] headers and key=value lines, or a JSON list of LanguageItem entries gathered into one
 * section named Languages.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Alsaren.IUS.Common.Utilities;

namespace Alsaren.IUS.Common.Configuration
{
    public class ConfigLoader
    {
        public List<ConfigSection> LoadConfig(string content)
        {
            using (var sr = new StringReader(content))
            {
                return ReadText(sr, parsedLine => new ConfigSection(parsedLine));
            }
        }

        public List<ConfigSection> LoadLanguageConfig(string content)
        {
            return ReadText(content, parsedLine => new ConfigSection(parsedLine));

        }

        private static List<T> ReadText<T>(string content, Func<string, T> creator) where T : ConfigSection
        {
            var sections = new List<T>();
            var section = creator("Languages");
            var languageItems = JsonHelper.DeserializerJsonResult<List<LanguageItem>>(content);
            foreach (var item in languageItems)
            {
                section.AddItem(item.Key, item.Content);
            }
            if (section != null)
                sections.Add(section);
            return sections;
        }

        private static List<T> ReadText<T>(TextReader sr, Func<string, T> creator) where T : ConfigSection
        {
            T section = null;
            var sections = new List<T>();
            while (true)
            {
                string line = sr.ReadLine();
                if (line == null)
                {
                    if (section != null)
                        sections.Add(section);
                    break;
                }

                line = line.Trim(' ', '\t');
                // Blank lines and whole lines starting with # are skipped; key=value lines before
                // the first header have no section and are dropped.
                if (line.Length == 0 || line[0] == '#')
                    continue;

                if (!line.StartsWith("["))
                {
                    if (section != null)
                    {
                        // Splits only at the first '=', so the line a = "x=y" gives key a and
                        // value x=y once the quotes are trimmed. A line with no '=' makes
                        // keyValue[1] throw, and the catch skips that line.
                        string[] keyValue = line.Split(new[] { '=' }, 2);
                        try
                        {
                            string key = keyValue[0].Trim(' ', '\t');
                            // Literal backslash-r-backslash-n sequences in the value become real
                            // line breaks.
                            string value = keyValue[1].Trim(' ', '\t', '"').Replace("\\r\\n", Environment.NewLine);
                            section.AddItem(key, value);
                        }
                        catch
                        {
                            // ignored
                        }
                    }

                    continue;
                }

                if (section != null)
                    sections.Add(section);
                // Trim strips every leading and trailing bracket; a repeated header starts a new,
                // separate section rather than merging.
                line = line.Trim('[', ']');
                section = creator(line);
            }

            return sections;
        }
    }
}
