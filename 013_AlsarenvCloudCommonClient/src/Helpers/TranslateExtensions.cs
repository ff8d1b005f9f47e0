using System.Collections.Concurrent;

namespace Alsaren.IUS.Common.Utilities
{
    /// <summary>
    /// String forms of TranslateHelper that 013 calls as extensions: Translate looks the key up
    /// in the current language; GetKeyByValue turns a text this extension translated back into its key (texts it never
    /// produced are returned as they are, i.e. taken as keys already).
    /// </summary>
    public static class TranslateExtensions
    {
        private static readonly ConcurrentDictionary<string, string> KeysByValue = new ConcurrentDictionary<string, string>();

        public static string Translate(this string key)
        {
            var value = TranslateHelper.Translate(key);
            if (!string.IsNullOrEmpty(key) && !string.IsNullOrEmpty(value))
            {
                KeysByValue[value] = key;
            }
            return value;
        }

        public static string GetKeyByValue(this string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }
            return KeysByValue.TryGetValue(value, out var key) ? key : value;
        }
    }
}
