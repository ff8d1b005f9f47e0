/*
 * Converts between points and millimetres with a factor of 0.352 mm per point, rounding each
 * result to two decimals.
 */
using System;

namespace Alsaren.vCloud.ReportTemplate.ViewModel.Shared.Utilities
{
    public static class UnitTransformHelper
    {
        public static double ConvertPtTomm(double ptValue)
        {
            // For example, 10 pt × 1.76 / 5 = 3.52 mm, and ConvertMMToPt takes 3.52 mm back to 10
            // pt.
            return Math.Round(ptValue * 1.76 / 5d, 2);
        }

        public static double ConvertMMToPt(double mmValue)
        {
            return Math.Round(mmValue * 5d / 1.76, 2);
        }
    }
}
