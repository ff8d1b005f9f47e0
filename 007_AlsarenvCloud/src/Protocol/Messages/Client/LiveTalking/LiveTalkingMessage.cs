/*
 * Live talk between a sender and a target in a chat table. It holds upload and download URLs for
 * each side and a LiveTalkingMode value, all tagged with LiveTalkingTagId keys. It is nested
 * inside the start request and the start notification, and ToString gives a one-line text form.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.LiveTalking
{
    [MessageClass(LiveTalkingTagId.LiveTalkingMessage)]
    public class LiveTalkingMessage : DictionaryMessage
    {
        [MessageMember(LiveTalkingTagId.ChatTableId)]
        public string ChatTableId { get; set; }

        [MessageMember(LiveTalkingTagId.SenderId)]
        public string SenderId { get; set; }

        [MessageMember(LiveTalkingTagId.TargetId)]
        public string TargetId { get; set; }

        [MessageMember(LiveTalkingTagId.SenderUploadUrl)]
        public string SenderUploadUrl { get; set; }

        [MessageMember(LiveTalkingTagId.SenderDownloadUrl)]
        public string SenderDownloadUrl { get; set; }

        [MessageMember(LiveTalkingTagId.TargetUploadUrl)]
        public string TargetUploadUrl { get; set; }

        [MessageMember(LiveTalkingTagId.TargetDownloadUrl)]
        public string TargetDownloadUrl { get; set; }

        [MessageMember(LiveTalkingTagId.LiveTalkingMode)]
        public LiveTalkingMode LiveTalkingMode { get; set; }

        public static LiveTalkingMessage Convert(Message message)
        {
            return ConvertToMessage<LiveTalkingMessage>(message);
        }

        /// <summary>
        /// Joins the table, sender, target, mode name and the four URLs with semicolons, always
        /// giving eight fields, and null strings become empty. For example, table t1, sender s,
        /// target u, mode M and no URLs give t1;s;u;M;;;;.
        /// </summary>
        public override string ToString()
        {
            return ChatTableId + ";" + SenderId + ";" + TargetId + ";" + LiveTalkingMode.ToString()
                   + ";" + SenderUploadUrl + ";" + SenderDownloadUrl + ";" + TargetUploadUrl + ";" + TargetDownloadUrl;
        }
    }
}
