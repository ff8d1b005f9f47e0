/*
 * Pairs a transfer identifier with the status of the message it refers to.
 */
namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Community
{
    public class MessageData
    {
        public TransferId TransferId { get; }

        public MessageStatus Status { get; }

        public MessageData(TransferId transferId, MessageStatus status)
        {
            TransferId = transferId;
            Status = status;
        }
    }
}
