/*
 * List reply derived from GetListSuccess that carries ExamRecord1Message entries and a last update
 * time; Convert rebuilds it from a generic Message.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Remedical.TerminialReords
{
    [MessageClass(RemedicalTagId.GetTerminalRecords1Success)]
    class GetRecords1Success : GetListSuccess
    {
        #region Properties

        /// <summary>
        /// The list sits under the TerminalRecords tag, with each entry under TerminalRecord, the
        /// class tag ExamRecord1Message declares.
        /// </summary>
        [MessageListMember(RemedicalTagId.TerminalRecords, RemedicalTagId.TerminalRecord)]
        public IReadOnlyList<ExamRecord1Message> TerminalRecords { get; set; }

        [MessageMember(RemedicalTagId.LastUpdateDateTime)]
        public DateTime LastUpdateDateTime { get; set; }

        #endregion

        #region Methods

        public static new GetRecords1Success Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetRecords1Success>(message);
        }


        #endregion
    }
}
