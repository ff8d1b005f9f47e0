/*
 * Describes a command-log request carrying a command string and a service id name, each read from
 * or written to a tag-keyed dictionary message.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Log
{
    /// <summary>
    /// Binds the class to this tag id; the members below are keyed by their own tag ids, not by
    /// their property names.
    /// </summary>
    [MessageClass(CommandWriteLogTagsId.CommandWriteLogRequest)]
    internal class CommandWriteLogRequest : DictionaryMessage
    {
        /// <summary>
        ///     请求写入的命令
        /// </summary>
        [MessageMember(CommandWriteLogTagsId.Command)]
        public string Command { get; set; }

        [MessageMember(CommandWriteLogTagsId.ServiceIdName)]
        public string ServiceIdName { get; set; }

        /// <summary>
        /// 转换为CommandWriteLogRequest，若无法转换，抛出异常
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        /// <exception cref="PrimitiveCastException">无法类型转换时出此异常</exception>
        public static CommandWriteLogRequest Convert(Message message)
        {
            return ConvertToMessage<CommandWriteLogRequest>(message);
        }

        public CommandWriteLogRequest() : base()
        {
        }
    }
}
