/*
 * List reply derived from GetListSuccess that carries ExamRecordMessage entries and a last update
 * time; Convert rebuilds it from a generic Message.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Remedical.TerminialReords
{
    [MessageClass(RemedicalTagId.GetTerminalRecordsSuccess)]
    class GetRecordsSuccess : GetListSuccess
    {
        #region Properties

        /// <summary>
        /// The list sits under TerminalRecords, with each item under TerminalRecord, the class tag
        /// ExamRecordMessage declares.
        /// </summary>
        [MessageListMember(RemedicalTagId.TerminalRecords, RemedicalTagId.TerminalRecord)]
        public IReadOnlyList<ExamRecordMessage> TerminalRecords { get; set; }

        [MessageMember(RemedicalTagId.LastUpdateDateTime)]
        public DateTime LastUpdateDateTime { get; set; }

        #endregion

        #region Methods

        public static new GetRecordsSuccess Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetRecordsSuccess>(message);
        }


        #endregion
    }
}
