/*
 * Converts between font sizes in points and their text form, and accepts both plain numbers and
 * traditional Chinese named sizes. ConvertToPtSize parses text into points, and ConvertStringSize
 * turns points back into text, using named sizes only when TranslateHelper reports Chinese as the
 * language.
 */
using System.Globalization;
using Alsaren.IUS.Common.Utilities;

namespace Alsaren.vCloud.ReportTemplate.ViewModel.Shared.Utilities
{
    public static class FontSizeConverter
    {
        public static double ConvertToPtSize(string fontSize)
        {
            // Numeric text is tried first with invariant culture, so "10.5" gives 10.5 and "36"
            // gives 36 in any locale.
            if (double.TryParse(fontSize, NumberStyles.Float, CultureInfo.InvariantCulture, out double tmpValue))
            {
                return tmpValue;
            }
            switch (fontSize)
            {
                case "初号":
                    return 42.0;
                case "小初":
                    return 36.0;
                case "一号":
                    return 26.0;
                case "小一":
                    return 24.0;
                case "二号":
                    return 22.0;
                case "小二":
                    return 18.0;
                case "三号":
                    return 16.0;
                case "小三":
                    return 15.0;
                case "四号":
                    return 14.0;
                case "小四":
                    return 12.0;
                case "五号":
                    return 10.5;
                case "小五":
                    return 9.0;
                case "六号":
                    return 7.5;
                case "小六":
                    return 6.5;
                case "七号":
                    return 5.5;
                case "八号":
                    return 5.0;
            }
            // Text that is neither a number nor a known name falls back to 14 pt, the same value
            // as 四号.
            return 14.0;
        }

        public static string ConvertStringSize(double fontSize)
        {
            // Matching uses exact double equality, so 10.5 gives a named or numeric form, while
            // 10.49 falls to the default case.
            switch (fontSize)
            {
                // The 42, 24 and 15 pt cases return the Chinese name whatever the language is.
                case 42.0:
                    return "初号";
                case 36.0:
                    return GetFontSizeByCulture("小初", "36");
                case 26.0:
                    return GetFontSizeByCulture("一号", "26");
                case 24.0:
                    return "小一";
                case 22.0:
                    return GetFontSizeByCulture("二号", "22");
                case 18.0:
                    return GetFontSizeByCulture("小二", "18");
                case 16.0:
                    return GetFontSizeByCulture("三号", "16");
                case 15.0:
                    return "小三";
                case 14.0:
                    return GetFontSizeByCulture("四号", "14");
                case 12.0:
                    return GetFontSizeByCulture("小四", "12");
                case 10.5:
                    return GetFontSizeByCulture("五号", "10.5");
                case 9.0:
                    return GetFontSizeByCulture("小五", "9");
                case 7.5:
                    return GetFontSizeByCulture("六号", "7.5");
                case 6.5:
                    return GetFontSizeByCulture("小六", "6.5");
                case 5.5:
                    return GetFontSizeByCulture("七号", "5.5");
                case 5.0:
                    return GetFontSizeByCulture("八号", "5");
                default:
                    // Sizes that are not in the table are written with invariant formatting, for
                    // example 11 becomes "11".
                    return fontSize.ToString(CultureInfo.InvariantCulture);
            }
        }

        private static string GetFontSizeByCulture(string chineseFontSize, string englishFontSize)
        {
            // The name is chosen only when the language string is exactly "Chinese"; any other
            // value gives the numeric text.
            return TranslateHelper.CurrentLanguage == "Chinese" ? chineseFontSize : englishFontSize;
        }
    }
}
