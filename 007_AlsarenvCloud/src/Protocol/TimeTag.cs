/*
 * Wraps a TimeTagId as a MessageTag: its int value becomes the tag id and its enum name becomes
 * the tag name.
 */
namespace Alsaren.vCloud.Protocol
{
    class TimeTag : IUS.Common.Transfer.MessageTag
    {
        public TimeTag(TimeTagId id, IUS.Common.Transfer.TransferType type) : base((int)id, id.ToString(), type)
        {
        }
    }
}
