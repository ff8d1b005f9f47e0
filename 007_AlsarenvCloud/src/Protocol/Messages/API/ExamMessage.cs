/*
 * Holds one exam record's id and date, each bound to an API tag. FindExamDatasResult returns a
 * list of these under the ExamData item tag.
 */
using Alsaren.IUS.Common.Transfer;
using System;

namespace Alsaren.vCloud.Protocol.Messages.API
{
    [MessageClass(APITagId.ExamData)]
    class ExamMessage : DictionaryMessage
    {
        [MessageMember(APITagId.ExamId)]
        public String ExamId { set; get; }

        [MessageMember(APITagId.ExamDate)]
        public DateTime ExamDate { set; get; }

        public static ExamMessage Convert(Message message)
        {
            return ConvertToMessage<ExamMessage>(message);
        }
    }
}
