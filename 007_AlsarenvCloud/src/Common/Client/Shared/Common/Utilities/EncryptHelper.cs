/*
 * Shifts every character up by 8 code points to encode and down by 8 to decode, so "A" becomes "I"
 * and back again. Null, empty or whitespace-only input gives an empty string.
 */
using System.Linq;

namespace Alsaren.vCloud.Common.Client.Common.Utilities
{
    internal class EncryptHelper
    {
        public static string Encode(string str)
        {
            return string.IsNullOrWhiteSpace(str) ? string.Empty : str.Cast<char>().Aggregate("", (current, t) => current + (char)(t + 10 - 2));
        }
 
        public static string Decode(string str)
        {
            return string.IsNullOrWhiteSpace(str) ? string.Empty : str.Cast<char>().Aggregate("", (current, t) => current + (char)(t - 10 + 2));
        }

    }
}
