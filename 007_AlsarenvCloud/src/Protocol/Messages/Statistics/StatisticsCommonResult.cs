/*
 * Statistics reply holding three result strings, one each for line, pie and column output, each
 * under its own tag. Convert rebuilds it from a generic Message.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Statistics
{
    [MessageClass(StatisticsTagId.CommonResult)]
    class StatisticsCommonResult : DictionaryMessage
    {
        [MessageMember(StatisticsTagId.LineResult)]
        public string LineResult { get; set; }

        [MessageMember(StatisticsTagId.PieResult)]
        public string PieResult { get; set; }

        [MessageMember(StatisticsTagId.ColumnResult)]
        public string ColumnResult { get; set; }

        public static StatisticsCommonResult Convert(Message message)
        {
            return ConvertToMessage<StatisticsCommonResult>(message);
        }

    }
}
