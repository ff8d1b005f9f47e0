using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data
{
    public class LocalUserAddress : AccountModelBase, IAddress
    {
    }
}
