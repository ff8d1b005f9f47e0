/*
 * Request carrying a read-only list of patient id strings, with the PatientIds tag for the list
 * and the PatientId tag for each element.
 */
using Alsaren.IUS.Common.Transfer;
using System.Collections.Generic;

namespace Alsaren.vCloud.Protocol.Messages.API
{
    [MessageClass(APITagId.FindExamDatasRequest)]
    class FindExamDatasRequest : DictionaryMessage
    {
        /// <summary>
        /// The list is read-only to consumers, but the setter still lets the whole list be
        /// assigned.
        /// </summary>
        [MessageListMember(APITagId.PatientIds, APITagId.PatientId)]
        public IReadOnlyList<string> PatientIds { set; get; }

        public static FindExamDatasRequest Convert(Message message)
        {
            return ConvertToMessage<FindExamDatasRequest>(message);
        }
    };
}
