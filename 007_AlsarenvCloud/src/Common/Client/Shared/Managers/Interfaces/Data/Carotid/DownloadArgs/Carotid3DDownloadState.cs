/*
 * Only two end values are defined: -1 for failure and 100 for success.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Carotid.DownloadArgs
{
    public enum Carotid3DDownloadState
    {
        Failed = -1,
        Success = 100
    }
}
