/*
 * Provides string helpers: title-casing space-separated words, and turning a millisecond timestamp
 * counted from 1970 into a relative day label.
 */
using System;

namespace vCloud.Utils
{
    public class CommonFunctions
    {
        public static string TitleCaseString(string s)
        {
            if (s == null) return s;

            // Splitting on single spaces keeps empty entries, so runs of spaces survive the join;
            // "hELLO  wORLD" becomes "Hello  World".
            string[] words = s.Split(' ');
            for (int i = 0; i < words.Length; i++)
            {
                if (words[i].Length == 0) continue;
                
                char firstChar = Char.ToUpper(words[i][0]);
                string rest = "";
                if (words[i].Length > 1)
                {
                    rest = words[i].Substring(1).ToLower();
                }
                words[i] = firstChar + rest;
            }
            return String.Join(" ", words);
        }

        public static string CalculateDateToString(double miliseconds)
        { 
            var epoch = new DateTime(1970, 1, 1); 
            var posting = epoch.AddMilliseconds(miliseconds);
            // Days truncates, so anything under 24 hours gives 0, and 30 hours ago gives 1, which
            // produces "1 gün önce".
            var totalDays = (DateTime.Now - posting).Days;
    
            if (totalDays == 0)
            {
                // Only the day of the month is compared: within 24 hours, a matching day gives the
                // same-day label and any other day gives the previous-day label.
                if (DateTime.Now.Day == posting.Day)
                {
                    return "Bugün";
                }
                else
                {
                    return "Dün";
                }

            }
            else
            return String.Format(totalDays + " gün önce");
        }
    }
}
