/*
 * Averages the nonzero values of a float list in two ways: a trimmed mean that drops the smallest
 * and largest value, and a median. Both return 0 for an empty or all-zero list, and both log any
 * exception and return 0 instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alsaren.IUS.Common.Log;

namespace Alsaren.vCloud.Common.Client.Helpers.Extensions
{
    public static class AvageCalExtension
    {
        public static float AvageQuality(this List<float> speedList, int digits = 0)
        {
            try
            {
                // Zeros count as missing readings and are left out before any count or sort.
                var enumerable = speedList.Where((c => c != 0));
                var localSpeedList = enumerable.ToList();
                if (localSpeedList.Count == 0)
                    return 0;
                // One or two values are averaged untrimmed; from three on, one lowest and one
                // highest value are removed. Example: 0, 2, 4, 6, 100 keeps 2, 4, 6, 100, sorts
                // them, drops 2 and 100, and returns 5.
                if (localSpeedList.Count < 3)
                    return (float)Math.Round(localSpeedList.Average(), digits);
                localSpeedList.Sort();
                localSpeedList.RemoveAt(0);
                localSpeedList.RemoveAt(localSpeedList.Count - 1);
                return (float)Math.Round(localSpeedList.Average(), digits);
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"AvageQuality Error:{e}");
            }

            return 0;
        }
        public static float MiddleQuality(this List<float> speedList)
        {
            try
            {
                var enumerable = speedList.Where((c => c != 0));
                var localSpeedList = enumerable.ToList();
                if (localSpeedList.Count == 0)
                    return 0;
                if (localSpeedList.Count == 1)
                    return localSpeedList[0];
                // Example: 4, 1, 3, 2 sorts to 1, 2, 3, 4, index2 is 2, and the result is (2 + 3)
                // / 2 = 2.5, rounded to one decimal. An odd count such as 3, 1, 2 returns the
                // middle value 2 unrounded.
                if (localSpeedList.Count % 2 == 0)
                {
                    localSpeedList.Sort();
                    var index2 = localSpeedList.Count / 2;
                    return (float)Math.Round((localSpeedList[index2 - 1] + localSpeedList[index2]) / 2, 1);
                }
                localSpeedList.Sort();
                var index1 = localSpeedList.Count / 2;
                return localSpeedList[index1];
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"MiddleQuality Error:{e}");
            }

            return 0;
        }
    }
}
