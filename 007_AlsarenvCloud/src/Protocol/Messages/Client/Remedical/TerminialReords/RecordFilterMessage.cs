/*
 * Filter nested in the three terminal record list requests. It holds a filter type, a keyword, a
 * current-user flag, start and end times, and lists of terminal and organization ids; Convert
 * rebuilds it from a generic Message.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Protocol.Messages.Client.Remedical.TerminialReords
{
    [MessageClass(RemedicalTagId.RecordFilter)]
    class RecordFilterMessage : DictionaryMessage
    {
        #region Properties

        [MessageMember(RemedicalTagId.TerminalRecordFilterType)]
        public RecordFilterType FilterType { get; set; }

        [MessageMember(RemedicalTagId.Keyword)]
        public string Keyword { get; set; }

        [MessageMember(RemedicalTagId.IsFilterByCurrentUser)]
        public bool IsFilterByCurrentUser { get; set; }

        /// <summary>
        /// These are non-nullable DateTime values, so an unset bound stays at DateTime.MinValue.
        /// </summary>
        [MessageMember(RemedicalTagId.StartDateTime)]
        public DateTime StartDateTime { get; set; }

        [MessageMember(RemedicalTagId.EndDateTime)]
        public DateTime EndDateTime { get; set; }


        /// <summary>
        /// Each list sits under a container tag with one item tag per id; for example, TerminalIds
        /// holds TerminalId entries.
        /// </summary>
        [MessageListMember(RemedicalTagId.TerminalIds, RemedicalTagId.TerminalId)]
        public IReadOnlyList<string> TerminalIds { get; set; }

        [MessageListMember(RemedicalTagId.OrganizationIds, RemedicalTagId.OrganizationId)]
        public IReadOnlyList<string> OrganizationIds { get; set; }

        #endregion

        #region Methods

        new public static RecordFilterMessage Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<RecordFilterMessage>(message);
        }

        #endregion
    }
}
