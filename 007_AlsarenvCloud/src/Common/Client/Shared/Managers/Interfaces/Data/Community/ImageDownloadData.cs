/*
 * Marks downloaded bytes as an image, adding nothing beyond its base type.
 */
namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Community
{
    public class ImageDownloadData : DownloadDataBase
    {
        public ImageDownloadData(string chatTableId, string tokenId, byte[] data) : base(chatTableId, tokenId, data)
        {
        }
    }
}
