/*
 * Outcome of adding a server: success, already present, bad format or connection failure.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Account.Interfaces
{
    public enum AddServerResult
    {
        Success,

        Exist,

        WrongFormat,

        ConnectFailed
    }
}
