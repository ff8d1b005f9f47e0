/*
 * Base for downloaded file content: the chat table it belongs to, its token used as the storage
 * Id, and the raw bytes.
 */
using Alsaren.IUS.Common.Interfaces;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Community
{
    public class DownloadDataBase : IFileStorage
    {
        public string ChatTableId { get; }

        public string Id { get; }

        public byte[] Data { get; }

        public DownloadDataBase(string chatTableId, string tokenId, byte[] data)
        {
            ChatTableId = chatTableId;
            Id = tokenId;
            Data = data;
        }
    }
}
