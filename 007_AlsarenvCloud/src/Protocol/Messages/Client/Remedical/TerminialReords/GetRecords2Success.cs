/*
 * List reply derived from GetListSuccess that carries ExamRecord2Message entries and a last update
 * time; Convert rebuilds it from a generic Message.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Remedical.TerminialReords
{
    [MessageClass(RemedicalTagId.GetTerminalRecords2Success)]
    class GetRecords2Success : GetListSuccess
    {
        #region Properties

        /// <summary>
        /// Entries sit under the TerminalRecords tag with each item under TerminalRecord, and they
        /// are read as ExamRecord2Message.
        /// </summary>
        [MessageListMember(RemedicalTagId.TerminalRecords, RemedicalTagId.TerminalRecord)]
        public IReadOnlyList<ExamRecord2Message> TerminalRecords { get; set; }

        [MessageMember(RemedicalTagId.LastUpdateDateTime)]
        public DateTime LastUpdateDateTime { get; set; }

        #endregion

        #region Methods

        public static new GetRecords2Success Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetRecords2Success>(message);
        }


        #endregion
    }
}
