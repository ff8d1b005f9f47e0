/*
 * Terminal statistics reply with six string results. For each of three subjects (video/picture,
 * check point and category) it holds one combined line-and-column result and one pie result, each
 * under its own tag. Convert rebuilds the typed reply from a generic Message.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Statistics
{
    [MessageClass(StatisticsTagId.TerminalDataResult)]
    class StatisticsTerminalDataResult : DictionaryMessage
    {

        /// <summary>
        /// Members come in pairs per subject: a LineColumn string followed by a Pie string.
        /// </summary>
        [MessageMember(StatisticsTagId.VideoPicLineColumnResult)]
        public string VideoPicLineColumnResult { get; set; }
        [MessageMember(StatisticsTagId.VideoPicPieResult)]
        public string VideoPicPieResult { get; set; }
        [MessageMember(StatisticsTagId.CheckPointLineColumnResult)]
        public string CheckPointLineColumnResult { get; set; }
        [MessageMember(StatisticsTagId.CheckPointPieResult)]
        public string CheckPointPieResult { get; set; }
        [MessageMember(StatisticsTagId.CategoryLineColumnResult)]
        public string CategoryLineColumnResult { get; set; }
        [MessageMember(StatisticsTagId.CategoryPieResult)]
        public string CategoryPieResult { get; set; }

        public static StatisticsTerminalDataResult Convert(Message message)
        {
            return ConvertToMessage<StatisticsTerminalDataResult>(message);
        }
    }
}
