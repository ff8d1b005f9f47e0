/*
 * Converts between numeric point sizes and the Chinese named font sizes from 初号 down to 八号.
 * ConvertToPtSize tries a number first and then the name table. ConvertStringSize maps a number
 * back to a name. For most sizes, the name is returned only when TranslateHelper.CurrentLanguage
 * is "Chinese"; otherwise the numeric text is returned.
 */
using System.Globalization;
using Alsaren.IUS.Common.Utilities;

namespace Alsaren.vCloud.ReportTemplate.ViewModel.Utilities
{
    public static class FontSizeConverter
    {
        public static double ConvertToPtSize(string fontSize)
        {
            // The invariant culture makes "10.5" parse the same on every locale. Any numeric text,
            // such as "13", is returned as is without reaching the name table.
            if (double.TryParse(fontSize, NumberStyles.Float, CultureInfo.InvariantCulture, out var num))
            {
                return num;
            }

            switch (fontSize)
            {
                case "初号":
                    return 42;
                case "小初":
                    return 36;
                case "一号":
                    return 26;
                case "小一":
                    return 24;
                case "二号":
                    return 22;
                case "小二":
                    return 18;
                case "三号":
                    return 16;
                case "小三":
                    return 15;
                case "四号":
                    return 14;
                case "小四":
                    return 12;
                case "五号":
                    return 10.5;
                case "小五":
                    return 9;
                case "六号":
                    return 7.5;
                case "小六":
                    return 6.5;
                case "七号":
                    return 5.5;
                case "八号":
                    return 5;
                // A null, empty or unknown name falls back to 14, the same size as 四号.
                default:
                    return 14;
            }
        }

        public static string ConvertStringSize(double fontSize)
        {
            // The match uses exact double equality, so a value like 10.49 does not match 10.5 and
            // goes to the default branch.
            switch (fontSize)
            {
                // The cases for 42, 24 and 15 return the Chinese name whatever the current
                // language is.
                case 42:
                    return "初号";
                case 36:
                    return GetFontSizeByCulture("小初", "36");
                case 26:
                    return GetFontSizeByCulture("一号", "26");
                case 24:
                    return "小一";
                case 22:
                    return GetFontSizeByCulture("二号", "22");
                case 18:
                    return GetFontSizeByCulture("小二", "18");
                case 16:
                    return GetFontSizeByCulture("三号", "16");
                case 15:
                    return "小三";
                case 14:
                    return GetFontSizeByCulture("四号", "14");
                case 12:
                    return GetFontSizeByCulture("小四", "12");
                case 10.5:
                    return GetFontSizeByCulture("五号", "10.5");
                case 9:
                    return GetFontSizeByCulture("小五", "9");
                case 7.5:
                    return GetFontSizeByCulture("六号", "7.5");
                case 6.5:
                    return GetFontSizeByCulture("小六", "6.5");
                case 5.5:
                    return GetFontSizeByCulture("七号", "5.5");
                case 5:
                    return GetFontSizeByCulture("八号", "5");
                default:
                    // Sizes outside the table round-trip as plain numbers: 13 becomes "13", and
                    // ConvertToPtSize("13") gives back 13.
                    return fontSize.ToString(CultureInfo.InvariantCulture);
            }
        }

        private static string GetFontSizeByCulture(string chineseFontSize, string englishFontSize)
        {
            // The language check is an exact, case-sensitive comparison with "Chinese".
            return TranslateHelper.CurrentLanguage == "Chinese" ? chineseFontSize : englishFontSize;
        }
    }
}
