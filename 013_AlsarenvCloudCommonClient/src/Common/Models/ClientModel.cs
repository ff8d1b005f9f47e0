/*
 * Abstract base implementing IClientModel; its protected constructor allows only subclasses to
 * create instances.
 */
namespace Alsaren.vCloud.Common.Client.Common.Models
{
    public abstract class ClientModel : Interfaces.IClientModel
    {
        protected ClientModel()
        {
        }
    }
}
