/*
 * A user address: AccountModelBase marked as IAddress, adding no members.
 */
using Alsaren.vCloud.Protocol;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data
{
    public class LocalUserAddress : AccountModelBase, IAddress
    {
    }
}
