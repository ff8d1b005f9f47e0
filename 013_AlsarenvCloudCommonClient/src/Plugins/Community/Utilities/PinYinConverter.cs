using System.Text;

namespace Alsaren.vCloud.Common.Client.Plugins.Community.Utilities
{
    /// <summary>
    /// Spells a name for sorting and grouping contacts (for the address and group
    /// cells): each common Chinese character becomes the initial letter of its pinyin, taken from the GB2312 order
    /// (its first-level characters are sorted by pinyin); other characters stay as they are.
    /// </summary>
    public static class PinYinConverter
    {
        // First GB2312 code of each initial; GB2312 has no first-level characters under I, U and V.
        private static readonly int[] InitialStarts =
        {
            0xB0A1, 0xB0C5, 0xB2C1, 0xB4EE, 0xB6EA, 0xB7A2, 0xB8C1, 0xB9FE, 0xBBF7, 0xBFA6, 0xC0AC, 0xC2E8,
            0xC4C3, 0xC5B6, 0xC5BE, 0xC6DA, 0xC8BB, 0xC8F6, 0xCBFA, 0xCDDA, 0xCEF4, 0xD1B9, 0xD4D1
        };
        private const string Initials = "ABCDEFGHJKLMNOPQRSTWXYZ";
        private const int LastFirstLevelCode = 0xD7F9;

        private static readonly Encoding Gb2312;

        static PinYinConverter()
        {
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            Gb2312 = Encoding.GetEncoding("GB2312");
        }

        public static string Get(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }
            var result = new StringBuilder(text.Length);
            foreach (var c in text)
            {
                result.Append(c < 0x80 ? c : InitialOf(c));
            }
            return result.ToString();
        }

        private static char InitialOf(char c)
        {
            var bytes = Gb2312.GetBytes(new[] { c });
            if (bytes.Length != 2)
            {
                return c;
            }
            var code = bytes[0] << 8 | bytes[1];
            if (code < InitialStarts[0] || code > LastFirstLevelCode)
            {
                return c;
            }
            var i = InitialStarts.Length - 1;
            while (code < InitialStarts[i])
            {
                i--;
            }
            return Initials[i];
        }
    }
}
