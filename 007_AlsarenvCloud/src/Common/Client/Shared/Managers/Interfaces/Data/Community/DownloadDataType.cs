/*
 * Kind of community download data: Image is 0, Wav is 1.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Community
{
    public enum DownloadDataType
    {
        Image = 0,
        Wav = 1
    }
}
