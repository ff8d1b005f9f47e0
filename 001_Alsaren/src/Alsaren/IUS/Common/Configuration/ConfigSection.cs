/*
 * Keeps a named, ordered list of key-value pairs in which each key appears only once.
 */
using System.Collections.Generic;

namespace Alsaren.IUS.Common.Configuration
{
    public class ConfigSection
    {
        public string Name { get; }

        public List<KeyValuePair<string, string>> Items { get; }

        public ConfigSection(string name)
        {
            Items = new List<KeyValuePair<string, string>>();
            Name = name;
        }

        public void AddItem(string name, string value)
        {
            // A duplicate key is removed and re-added at the end, so the last value wins and moves
            // to the last position. Comments are stripped with TokenHelper and surrounding spaces
            // are trimmed.
            int index = Items.FindIndex(pair => pair.Key == name);
            if (index >= 0)
            {
                Items.RemoveAt(index);
            }
            value = TokenHelper.DeleteComment(value).Trim(' ');
            Items.Add(new KeyValuePair<string, string>(name, value));
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
