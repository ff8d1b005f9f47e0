/*
 * Models a single log entry request with a timestamp, level, service type and text, each bound to
 * a LogTagId member tag. Convert turns a received generic Message into this typed form.
 */
using System;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Log
{
    /// <summary>
    /// Uses the LogTagId set rather than the command-log tag set, so it is a different message from
    /// CommandWriteLogRequest.
    /// </summary>
    [MessageClass(LogTagId.WriteLogRequest)]
    internal class WriteLogRequest : DictionaryMessage
    {
        /// <summary>
        ///     时间
        /// </summary>
        [MessageMember(LogTagId.Time)]
        public DateTime Time { get; set; }

        /// <summary>
        ///     日志等级
        /// </summary>
        [MessageMember(LogTagId.Level)]
        public LogLevel Level { get; set; }

        /// <summary>
        ///     日志类型
        /// </summary>
        [MessageMember(LogTagId.ServiceType)]
        public LogServiceType ServiceType { get; set; }

        /// <summary>
        ///     消息
        /// </summary>
        [MessageMember(LogTagId.Message)]
        public string Message { get; set; }

        /// <summary>
        /// 转换为WriteLogRequest，若无法转换，抛出异常
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        /// <exception cref="PrimitiveCastException">无法类型转换时出此异常</exception>
        public static WriteLogRequest Convert(Message message)
        {
            // Delegates to the inherited generic converter with this type as the target.
            return ConvertToMessage<WriteLogRequest>(message);
        }

        public WriteLogRequest() : base()
        {
        }
    }
}
