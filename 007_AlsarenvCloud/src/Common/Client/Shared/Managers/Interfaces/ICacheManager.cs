/*
 * Declares one operation that clears a cache, with no arguments or result.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces
{
    public interface ICacheManager
    {
        void ClearCache();
    }
}
