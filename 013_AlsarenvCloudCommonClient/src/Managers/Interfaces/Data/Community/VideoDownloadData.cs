namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Community
{
    /// <summary>
    /// A downloaded chat video, stored in the chat table folder.
    /// </summary>
    public class VideoDownloadData : DownloadDataBase
    {
        public VideoDownloadData(string chatTableId, string tokenId, byte[] data) : base(chatTableId, tokenId, data)
        {
        }
    }
}
