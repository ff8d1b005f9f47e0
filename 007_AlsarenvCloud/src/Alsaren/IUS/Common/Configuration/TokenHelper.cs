/*
 * String-splitting helpers that return a shared empty array for null input, plus a whole-line
 * comment check.
 */
namespace Alsaren.IUS.Common.Configuration
{
    public class TokenHelper
    {
        private static readonly string[] EmptyStringArray = new string[] { };

        public static string[] FromString(string tokens)
        {
            if (tokens == null)
                return EmptyStringArray;

            // Runs of spaces, tabs and line breaks count as one separator, so two spaces between
            // words still give two tokens.
            return tokens.Split(new[] { ' ', '\t', '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries);
        }

        public static string[] FromString(string tokens, string mask)
        {
            if (tokens == null)
                return EmptyStringArray;

            return FromString(tokens, new[] { mask });
        }

        public static string[] FromString(string tokens, string[] masks)
        {
            if (tokens == null)
                return EmptyStringArray;

            return tokens.Split(masks, System.StringSplitOptions.RemoveEmptyEntries);
        }

        public static string DeleteComment(string text)
        {
            // Only text whose first non-blank character is # is cleared; "a # b" is returned
            // unchanged.
            return text.Trim().StartsWith("#") ? string.Empty : text;
        }
    }
}
