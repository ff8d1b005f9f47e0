/*
 * Static helpers that split a token string into non-empty pieces, either on whitespace or on
 * separator strings the caller gives. DeleteComment blanks out comment lines.
 */
using System;

namespace Alsaren.IUS.Common.Configuration
{
    public class TokenHelper
    {
        private static readonly string[] EmptyStringArray = new string[0];

        public static string[] FromString(string tokens)
        {
            if (tokens == null)
            {
                // A null input yields one shared empty array rather than null.
                return EmptyStringArray;
            }

            // For example, "a  b\tc\n" gives ["a","b","c"]; runs of separators leave no empty
            // entries.
            return tokens.Split(new[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
        }

        public static string[] FromString(string tokens, string mask)
        {
            if(tokens == null)
            {
                return EmptyStringArray;
            }


            return FromString(tokens, new string[] { mask });
        }

        public static string[] FromString(string tokens, string[] masks)
        {
            if(tokens == null)
            {
                return EmptyStringArray;
            }

            return tokens.Split(masks, StringSplitOptions.RemoveEmptyEntries);
        }
        public static string DeleteComment(string text)
        {
            // A line whose first non-blank character is # becomes empty, and other lines come back
            // untrimmed; a null text throws from Trim.
            return text.Trim().StartsWith("#") ? string.Empty : text;
        }
    }
}
