/*
 * Defines a log request that names a terminal and a time range, and a notification that carries
 * only the range. The request derives from ClientRequestMessage, while the notification is a plain
 * DictionaryMessage. Both bind StartTime and EndTime to the same tags.
 */
using System;

namespace Alsaren.vCloud.Protocol.Messages.Client.AfterSales
{
    using Alsaren.IUS.Common.Transfer;

    /// <summary>
    /// 获取日志请求消息
    /// </summary>
    [MessageClass(AfterSalesTagId.GetLogRequest)]
    public class GetLogRequest : ClientRequestMessage
    {
        /// <summary>
        /// 终端ID
        /// </summary>
        [MessageMember(AfterSalesTagId.TerminalId)]
        public string TerminalId
        {
            get;
            set;
        }

        /// <summary>
        /// 想要获取的日志开始时间
        /// </summary>
        [MessageMember(AfterSalesTagId.StartTime)]
        public DateTime StartTime
        {
            // StartTime and EndTime are not checked against each other, so a range whose StartTime
            // is after its EndTime passes through unchanged.
            get;
            set;
        }

        /// <summary>
        /// 想要获取的日志结束时间
        /// </summary>
        [MessageMember(AfterSalesTagId.EndTime)]
        public DateTime EndTime
        {
            // DateTime is a value type, so an EndTime that nothing sets reads DateTime.MinValue,
            // which cannot be told apart from a deliberate minimum.
            get;
            set;
        }

        /// <summary>
        /// 从字典消息转化为消息对象
        /// </summary>
        /// <param name="message"> 原消息</param>
        /// <returns> 转化后的消息对象</returns>
        public new static GetLogRequest Convert(Message message)
        {
            return ConvertToMessage<GetLogRequest>(message);
        }
    }

    /// <summary>
    /// 获取日志请求通知的消息
    /// </summary>
    [MessageClass(AfterSalesTagId.GetLogNotification)]
    public class GetLogNotification : DictionaryMessage
    {
        /// <summary>
        /// 想要获取的日志开始时间
        /// </summary>
        [MessageMember(AfterSalesTagId.StartTime)]
        public DateTime StartTime
        {
            // The notification has no TerminalId, so this message does not carry the terminal it
            // is meant for.
            get;
            set;
        }

        /// <summary>
        /// 想要获取的日志结束时间
        /// </summary>
        [MessageMember(AfterSalesTagId.EndTime)]
        public DateTime EndTime
        {
            get;
            set;
        }

        /// <summary>
        /// 从字典消息转化为消息对象
        /// </summary>
        /// <param name="message"> 原消息</param>
        /// <returns> 转化后的消息对象</returns>
        public new static GetLogNotification Convert(Message message)
        {
            return ConvertToMessage<GetLogNotification>(message);
        }
    }
}
