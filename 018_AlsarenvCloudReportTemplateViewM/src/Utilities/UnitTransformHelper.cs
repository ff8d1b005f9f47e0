/*
 * Converts between points and millimetres at 1.76/5, which is 0.352 mm per pt, and rounds each
 * result to two decimals.
 */
using System;

namespace Alsaren.vCloud.ReportTemplate.ViewModel.Utilities
{
    public static class UnitTransformHelper
    {
        /// <summary>
        /// Convert pt value to mm
        /// </summary>
        public static double ConvertPtTomm(double ptValue)
        {
            return Math.Round(ptValue * 1.76 / 5, 2);
        }

        public static double ConvertMMToPt(double mmValue)
        {
            // For example, 10 mm gives 50/1.76, about 28.409, which rounds to 28.41 pt.
            return Math.Round(mmValue * 5 / 1.76, 2);
        }
    }
}
