/*
 * Maps a currency type to its symbol: "¥" for RMB, "$" for USD, and an empty string for any other
 * value.
 */
namespace Alsaren.vCloud.Protocol.Infrastructures.OrderForms
{
    public class CurrencyTypeExtension
    {
        public static string GetCurrencySymbol(CurrencyType currencyType)
        {
            switch(currencyType)
            {
                case CurrencyType.RMB:
                    return "¥";
                case CurrencyType.USD:
                    return "$";
                default:
                    return string.Empty;
            }
        }
    }
}
