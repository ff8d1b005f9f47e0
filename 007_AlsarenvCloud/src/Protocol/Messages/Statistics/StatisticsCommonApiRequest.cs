/*
 * Request and reply pair for a statistics call. The request extends ClientRequestMessage, so
 * besides its own time window and its project and type strings it also carries the caller's
 * account data. The reply returns a single Result string, and each type has a Convert helper that
 * rebuilds it from a generic Message.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Statistics
{
    [MessageClass(StatisticsTagId.CommonApiRequest)]
    public class StatisticsCommonApiRequest : ClientRequestMessage
    {
        [MessageMember(StatisticsTagId.StartTime)]
        public DateTime StartTime { get; set; }
        [MessageMember(StatisticsTagId.EndTime)]
        public DateTime EndTime { get; set; }
        [MessageMember(StatisticsTagId.StatisticsProject)]
        public String StatisticsProject { get; set; }
        [MessageMember(StatisticsTagId.StatisticsType)]
        public string StatisticsType { get; set; }

        public static StatisticsCommonApiRequest Convert(Message message)
        {
            return ConvertToMessage<StatisticsCommonApiRequest>(message);
        }
    }

    /// <summary>
    /// Reply side of the pair: the whole outcome travels as one string under the Result tag.
    /// </summary>
    [MessageClass(StatisticsTagId.CommonApiResult)]
    public class StatisticsCommonApiResult : DictionaryMessage
    {
        [MessageMember(StatisticsTagId.Result)]
        public string Result { get; set; }

        public static StatisticsCommonApiResult Convert(Message message)
        {
            return ConvertToMessage<StatisticsCommonApiResult>(message);
        }
    }
}
