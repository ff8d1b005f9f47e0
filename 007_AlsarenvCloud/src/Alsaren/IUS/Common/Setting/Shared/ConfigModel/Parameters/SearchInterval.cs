/*
 * Time spans offered for searches, numbered 0 to 4 from one day to three years.
 */
using System;

namespace Alsaren.IUS.Common.Setting.Shared.ConfigModel.Parameters
{
    [Flags]
    public enum SearchInterval
    {
        OneDay = 0,
        OneWeek = 1,
        OneMonth = 2,
        OneYear = 3,
        ThreeYears = 4
    }
}
