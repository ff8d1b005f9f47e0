/*
 * Search time spans, ordered from the shortest to the longest, one day through three years.
 */
namespace Alsaren.IUS.Common.ConfigModel.Parameters
{
    public enum SearchInterval
    {
        OneDay,
        OneWeek,
        OneMonth,
        OneYear,
        ThreeYears
    }
}
