/*
 * Client request carrying a student id, a VidType for the kind of data, an application name and an
 * image file token, each under its own teaching tag id. Convert rebuilds it from a received
 * Message, so every member read depends on the sender using the same tags.
 */
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Protocol.Messages.Terminal.Teaching
{
    [MessageClass(TerminalTeachingTagId.AddTeachingRecordDatasRequest)]
    class AddTeachingRecordDatasRequest : ClientRequestMessage
    {
        [MessageMember(TerminalTeachingTagId.StudentId)]
        public string StudentId { get; set; }

        [MessageMember(TerminalTeachingTagId.DataType)]
        public VidType DataType { get; set; }

        /// <summary>
        /// 应用名称（比如：当录制的视频是和Capture动作Server端产生关联的，需要设置Capture动作对应的程序的名称。
        /// </summary>
        [MessageMember(TerminalTeachingTagId.Application)]
        public string Application { get; set; }

        /// <summary>
        /// 带后缀名的Image类型Token
        /// </summary>
        [MessageMember(TerminalTeachingTagId.ImageFileToken)]
        public string ImageFileToken { get; set; }

        public static AddTeachingRecordDatasRequest Convert(Message message) => ConvertToMessage<AddTeachingRecordDatasRequest>(message);
    }
}
