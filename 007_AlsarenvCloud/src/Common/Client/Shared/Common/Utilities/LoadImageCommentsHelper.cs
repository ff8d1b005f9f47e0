/*
 * Loads image comment lists from an embedded INI resource, choosing the Chinese or English file by
 * the current language, and caches them in a static dictionary for lookup. LoadComments must run
 * before GetItems, or every lookup returns an empty list. Each section supplies only its first
 * key/value pair. The value is split on '*' into distinct, non-empty comments.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Alsaren.IUS.Common.Configuration;
using Alsaren.IUS.Common.Utilities;

namespace Alsaren.vCloud.Common.Client.Common.Utilities
{
    internal class LoadImageCommentsHelper
    {
        /// <summary>
        /// The names start with a dot because they are appended directly to the assembly name to
        /// form the manifest resource name.
        /// </summary>
        private const string CommentsEnglishName = ".Common.ImageComments.ImageCommentsEnglish.ini";
        private const string CommentsChineseName = ".Common.ImageComments.ImageCommentsChinese.ini";

        private const string KeyPrefix = "Comments";

        private const char SplitSymbol = '*';

        private static readonly IDictionary<string, IEnumerable<string>> Items = new Dictionary<string, IEnumerable<string>>();

        public static void LoadComments()
        {
            // Loading happens once per process after anything has been stored. If nothing was
            // stored, for example because the resource was missing, the next call tries again. A
            // language change after loading is not reflected.
            if (Items.Any())
            {
                //Comments were loaded.
                return;
            }

            var sections = LoadData(GetCommentFileName());
            if (sections == null)
            {
                return;
            }
            foreach (var section in sections)
            {
                var sectionInfo = section.Items.FirstOrDefault();
                // FirstOrDefault returns the default pair for an empty section, so such sections
                // are skipped.
                if (sectionInfo.Equals(default(KeyValuePair<string, string>)))
                {
                    continue;
                }

                var commentItems = ParseValue(sectionInfo.Value).ToList();

                // When several sections share a key, the first one wins.
                if (Items.ContainsKey(sectionInfo.Key))
                {
                    continue;
                }

                if (commentItems.Any())
                {
                    Items.Add(sectionInfo.Key, commentItems);
                }
            }
        }

        public static IEnumerable<string> GetItems(string applicationId, string applicationCategory)
        {
            // Example: category "X" and id "7" look up the key "Comments_X_7".
            var header = KeyPrefix + "_" + applicationCategory + "_" + applicationId;
            if (Items.ContainsKey(header))
            {
                return Items[header];
            }

            return new List<string>();
        }

        private static string GetCommentFileName()
        {
            return TranslateHelper.CurrentLanguage == "Chinese" ? CommentsChineseName : CommentsEnglishName;
        }

        private static IEnumerable<string> ParseValue(string value)
        {
            // Example: "A*B**A" gives ["A", "B"], because the empty piece is dropped and the
            // repeated "A" is removed.
            return value.Split(SplitSymbol).Where(m => !string.IsNullOrEmpty(m)).Distinct();
        }

        private static IEnumerable<ConfigSection> LoadData(string iniFileName)
        {
            var assembly = typeof(LoadImageCommentsHelper).Assembly;
            var assemblyName = assembly.GetName().Name;
            using (var stream = assembly.GetManifestResourceStream(assemblyName + iniFileName))
            {
                if (stream != null)
                {
                    using (var streamReader = new StreamReader(stream))
                    {
                        var manager = new ConfigManager();
                        // Returning inside the using blocks still disposes the reader and stream
                        // once the sections have been parsed from the full text.
                        return manager.GetSections(streamReader.ReadToEnd());
                    }
                }
            }
            return null;
        }
    }
}
