/*
 * Search interval choices, numbered from zero to four.
 */
namespace Alsaren.IUS.Common.Setting.ConfigModel.Parameters
{
    public enum SearchInterval
    {
        OneDay = 0,
        OneWeek = 1,
        OneMonth = 2,
        OneYear = 3,
        ThreeYears = 4
    }
}
