/*
 * Statistics query extending ClientRequestMessage, so account data rides along with a start and
 * end time, integer chart-type and date-type codes, a list of terminal ids and a language string.
 * Convert rebuilds it from a generic Message.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Statistics
{
    [MessageClass(StatisticsTagId.CommonRequest)]
    class StatisticsCommonRequest : ClientRequestMessage
    {
        [MessageMember(StatisticsTagId.StartTime)]
        public DateTime StartTime { get; set; }
        [MessageMember(StatisticsTagId.EndTime)]
        public DateTime EndTime { get; set; }
        [MessageMember(StatisticsTagId.StatisticsChartType)]
        public int StatisticsChartType { get; set; }

        [MessageMember(StatisticsTagId.StatisticsDateType)]
        public int StatisticsDateType { get; set; }
        /// <summary>
        /// Declared with two tags, one for the list and one for each entry, unlike the single-tag
        /// members around it.
        /// </summary>
        [MessageListMember(StatisticsTagId.TerminalIds, StatisticsTagId.TerminalId)]
        public IEnumerable<string> TerminalIds { get; set; }

        [MessageMember(StatisticsTagId.LanguageType)]
        public string LanguageType { get; set; }

        public static StatisticsCommonRequest Convert(Message message)
        {
            return ConvertToMessage<StatisticsCommonRequest>(message);
        }

    }
}
