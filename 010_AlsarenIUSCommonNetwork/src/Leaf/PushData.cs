/*
 * Carries a Message with the push id it belongs to and an optional caller-supplied Tag object,
 * which defaults to null.
 */
using Alsaren.IUS.Common.Network.Transfer;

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
