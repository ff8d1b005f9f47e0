/*
 * Pairs a ReportServerType with a server URL string, which Convert reads from a dictionary
 * message.
 */
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Protocol.Messages.Report
{
    /// <summary>
    /// Although it lives in the Report namespace and uses ReportTagId, it carries no report data,
    /// only a server type and a URL.
    /// </summary>
    [MessageClass(ReportTagId.ServerInfoMessage)]
    internal class ServerInfoMessage : DictionaryMessage
    {
        /// <summary>
        /// 服务器类型
        /// </summary>
        [MessageMember(ReportTagId.ServerType)]
        public ReportServerType ServerType { get; set; }

        /// <summary>
        /// 服务器的Url
        /// </summary>
        [MessageMember(ReportTagId.ServerUrl)]
        public string ServerUrl { get; set; }

        /// <summary>
        /// 转换为ServerInfoMessage，若无法转换，抛出异常
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        /// <exception cref="PrimitiveCastException">无法类型转换时出此异常</exception>
        public static ServerInfoMessage Convert(Message message)
        {
            // Typed result of the inherited generic converter.
            return ConvertToMessage<ServerInfoMessage>(message);
        }

        /// <summary>
        /// Constructor that assigns neither member itself.
        /// </summary>
        public ServerInfoMessage() : base()
        {
        }
    }
}
