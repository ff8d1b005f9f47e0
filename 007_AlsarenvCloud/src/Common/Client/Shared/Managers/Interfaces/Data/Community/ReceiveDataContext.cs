/*
 * Describes one pending data download: the transfer it belongs to, the message Id, chat table,
 * token and the kind of data expected. The message id passed in becomes the Id property.
 */
using Alsaren.IUS.Common.Utilities.Executors;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Community
{
    public class ReceiveDataContext : IIdContext
    {
        public string ChatTableId { get; }

        public string Token { get; }

        public TransferId TransferId { get; }

        public string Id { get; }

        public DownloadDataType DataType { get; }

        public ReceiveDataContext(TransferId transferId, string messageId, string chatTableId, string token, DownloadDataType dataType)
        {
            TransferId = transferId;
            Id = messageId;
            ChatTableId = chatTableId;
            Token = token;
            DataType = dataType;
        }
    }
}
