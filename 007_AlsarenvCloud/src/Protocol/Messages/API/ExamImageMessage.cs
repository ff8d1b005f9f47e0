/*
 * Describes one exam image by application, file name and video type, each bound to its own API
 * tag. FindExamDataImagesResult carries a list of these under the ExamDataImage item tag, which is
 * also this class's tag.
 */
using Alsaren.IUS.Common.Transfer;
using System;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Protocol.Messages.API
{
    [MessageClass(APITagId.ExamDataImage)]
    class ExamImageMessage : DictionaryMessage
    {
        [MessageMember(APITagId.Application)]
        public String Application { set; get; }

        [MessageMember(APITagId.FileName)]
        public String FileName { set; get; }

        [MessageMember(APITagId.VidType)]
        public VidType VidType { set; get; }

        public static ExamImageMessage Convert(Message message)
        {
            return ConvertToMessage<ExamImageMessage>(message);
        }
    }
}
