/*
 * Empty abstract base that marks subclasses as IClientModel implementations, adding no state or
 * behavior.
 */
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;

namespace Alsaren.vCloud.Common.Client.Shared.Common.Models
{
    public abstract class ClientModel : IClientModel
    {
        protected ClientModel()
        {

        }
    }
}
