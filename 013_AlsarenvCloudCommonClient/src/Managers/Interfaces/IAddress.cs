/*
 * Combines local-db storage, storage and share-target roles with a get-only DisplayName.
 */
using Alsaren.IUS.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Common.Interfaces;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    public interface IAddress : ILocalDbStorage, IStorage, ISharedTarget
    {
        string DisplayName { get; }
    }
}
