/*
 * Result holding a list of ExamMessage items, with the ExamDatas tag for the list and the ExamData
 * tag for each item. ExamData is also ExamMessage's own class tag.
 */
using Alsaren.IUS.Common.Transfer;
using System.Collections.Generic;

namespace Alsaren.vCloud.Protocol.Messages.API
{
    [MessageClass(APITagId.FindExamDatasResult)]
    class FindExamDatasResult : DictionaryMessage
    {
        [MessageListMember(APITagId.ExamDatas, APITagId.ExamData)]
        public IList<ExamMessage> ExamDataMessages { set; get; }

        public static FindExamDatasResult Convert(Message message)
        {
            return ConvertToMessage<FindExamDatasResult>(message);
        }
    }
}
