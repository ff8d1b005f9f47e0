/*
 * Marks downloaded bytes as audio, adding nothing beyond its base type.
 */
namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Community
{
    public class AudioDownloadData : DownloadDataBase
    {
        public AudioDownloadData(string chatTableId, string tokenId, byte[] data) : base(chatTableId, tokenId, data)
        {
        }
    }
}
