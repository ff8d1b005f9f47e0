using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

// Messages of the newer client protocol that the client layer sends and reads; members are those
// the client uses.
namespace Alsaren.vCloud.Protocol.Messages.Client.FrontPage.ExamScore
{
    /// <summary>
    /// Item: video.
    /// </summary>
    [MessageClass(FrontPageTagId.VideoMessage)]
    public class VideoMessage : DictionaryMessage
    {
        [MessageMember(FrontPageTagId.VideoToken)]
        public string VideoToken { get; set; }

        [MessageMember(FrontPageTagId.VideoImageToken)]
        public string VideoImageToken { get; set; }

        public static VideoMessage Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<VideoMessage>(message);
        }
    }
}
