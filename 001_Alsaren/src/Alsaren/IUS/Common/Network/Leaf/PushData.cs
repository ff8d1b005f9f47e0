/*
 * Pairs a message to push with an id and an optional caller tag; ServerLeaf hands the whole object
 * back in its push success and failure events.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.IUS.Common.Network.Leaf
{
    public class PushData
    {
        public string PushId { get; }
        public Message Message { get; }
        public object Tag { get; }

        public PushData(string pushId, Message message, object tag = null)
        {
            PushId = pushId;
            Message = message;
            Tag = tag;
        }
    }
}
