/*
 * Says whether a cache file is to be created or opened.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Managers.vCloudClient.Display
{
    internal enum CacheFileMode
    {
        Create,
        Open
    }
}
