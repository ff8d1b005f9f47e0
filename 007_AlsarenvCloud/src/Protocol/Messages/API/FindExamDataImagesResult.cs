/*
 * Result wrapping a list of ExamImageMessage items. The list sits under the ExamDataImages tag and
 * each item under ExamDataImage, the same tag ExamImageMessage uses as its class tag.
 */
using Alsaren.IUS.Common.Transfer;
using System.Collections.Generic;

namespace Alsaren.vCloud.Protocol.Messages.API
{
    [MessageClass(APITagId.FindExamDataImagesResult)]
    class FindExamDataImagesResult : DictionaryMessage
    {
        [MessageListMember(APITagId.ExamDataImages, APITagId.ExamDataImage)]
        public IList<ExamImageMessage> ExamImageMessages { set; get; }

        public static FindExamDataImagesResult Convert(Message message)
        {
            return ConvertToMessage<FindExamDataImagesResult>(message);
        }
    }
}
