/*
 * Static regex checks for input fields. Each returns whether the whole string, or for IsChinese
 * any part of it, fits the pattern.
 */
using System.Text.RegularExpressions;

namespace Alsaren.vCloud.Common.Client.Common.Utilities
{
    class Validator
    {
        /// <summary>Only the digits 0-9, at least one (a verification code, a phone number without signs).</summary>
        public static bool IsNumber(string text)
        {
            return !string.IsNullOrEmpty(text) && Regex.IsMatch(text, @"^[0-9]+$");
        }

        /// <summary>
        /// Null input makes Regex.IsMatch throw ArgumentNullException, here and in the checks
        /// below.
        /// </summary>
        public static bool IsEmail(string source)
        {
            return Regex.IsMatch(source, @"^\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*$",
                RegexOptions.IgnoreCase);
        }

        public static bool IsMobile(string text)
        {
            // Exactly 11 digits: a three-digit prefix from the listed set, such as 139 or 186,
            // followed by eight digits.
            return Regex.IsMatch(text, @"^(((13[0-9])|(14[579])|(15([0-3]|[5-9]))|(16[6])|(17[0135678])|(18[0-9])|(19[89]))\d{8})$");
        }

        public static bool IsTerminalValidLicense(string license)
        {
            return Regex.IsMatch(license, @"^[0-9a-zA-Z-]+$");
        }

        public static bool IsChinese(string text)
        {
            // Unanchored: true if any character falls between U+4E00 and U+9FA5.
            return Regex.IsMatch(text, @"[一-龥]");
        }
        
        public static bool IsIPAddress(string text)
        {
            return Regex.IsMatch(text, @"^((25[0-5]|2[0-4]\d|[1]{1}\d{1}\d{1}|[1-9]{1}\d{1}|\d{1})($|(?!\.$)\.)){4}$");
        }
        
        public static bool IsPort(string text)
        {
            // Only counts digits, 1 to 5 of them, so 0 and 99999 both match.
            return Regex.IsMatch(text, @"^\d{1,5}$");
        }
    }
}
