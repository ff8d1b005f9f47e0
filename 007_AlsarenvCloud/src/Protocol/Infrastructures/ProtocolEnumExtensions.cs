namespace Alsaren.vCloud.Protocol.Infrastructures
{
    /// <summary>
    /// What the client may do with a course in a given state.
    /// </summary>
    public static class CourseStateExtensions
    {
        /// <summary>
        /// A course can be edited only before it starts.
        /// </summary>
        public static bool IsCanModify(this CourseState state) => state == CourseState.NotStarted;

        /// <summary>
        /// A course can be deleted unless it is running.
        /// </summary>
        public static bool IsCanDelete(this CourseState state) => state != CourseState.Started;
    }
}

namespace Alsaren.vCloud.Protocol.Infrastructures.OrderForms
{
    /// <summary>
    /// Symbols shown before prices.
    /// </summary>
    public static class CurrencyTypeExtensions
    {
        public static string GetCurrencySymbol(this CurrencyType currencyType)
        {
            switch (currencyType)
            {
                case CurrencyType.RMB:
                case CurrencyType.CNY:
                    return "¥";
                case CurrencyType.USD:
                    return "$";
                default:
                    return string.Empty;
            }
        }
    }
}
