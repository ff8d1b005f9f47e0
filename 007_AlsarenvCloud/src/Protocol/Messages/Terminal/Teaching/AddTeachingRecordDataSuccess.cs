/*
 * Carries a single TerminalDataId under its own class tag. Convert rebuilds the typed message from
 * a generic Message.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Terminal.Teaching
{
    [MessageClass(TerminalTeachingTagId.AddTeachingRecordDataSuccess)]
    public class AddTeachingRecordDataSuccess : DictionaryMessage
    {
        [MessageMember(TerminalTeachingTagId.TerminalDataId)]
        public string TerminalDataId { get; set; }
        public static AddTeachingRecordDataSuccess Convert(Message message) => ConvertToMessage<AddTeachingRecordDataSuccess>(message);
    }
}
