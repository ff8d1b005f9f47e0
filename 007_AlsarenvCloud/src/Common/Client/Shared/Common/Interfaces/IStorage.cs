/*
 * Anything stored that is identified by a read-only string Id.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Common.Interfaces
{
    public interface IStorage
    {
        string Id { get; }
    }
}
