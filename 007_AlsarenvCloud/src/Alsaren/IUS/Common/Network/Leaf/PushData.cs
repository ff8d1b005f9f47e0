/*
 * Bundles one message to push with its push id and an optional caller tag, which push events hand
 * back unchanged.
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
