/*
 * Tells whether a cancellation came from the client side or the terminal side.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.AfterSales.Enum
{
    public enum RmCancelType
    {
        CanceledByClient,
        CanceledByTerminal
    }
}
