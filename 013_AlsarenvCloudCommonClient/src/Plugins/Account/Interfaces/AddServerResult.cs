/*
 * Outcomes reported when adding a server entry, with success first.
 */
namespace Alsaren.vCloud.Common.Client.Plugins.Account.Interfaces
{
    public enum AddServerResult
    {
        Success ,
        Exist ,
        WrongFormat ,
        ConnectFailed ,
        NoExist ,
    }
}
