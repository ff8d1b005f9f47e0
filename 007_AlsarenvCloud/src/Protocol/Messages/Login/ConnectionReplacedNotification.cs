/*
 * Defines a payload-free notification identified only by its class tag, which is separate from the
 * dropped-connection notification's tag.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Login
{
    /// <summary>
    /// Being public, the type can be referenced outside this assembly; its tag is the only thing a
    /// receiver can test.
    /// </summary>
    [MessageClass(LoginTagId.ConnectionReplacedNotification)]
    public class ConnectionReplacedNotification : DictionaryMessage
    {
        /// <summary>
        /// 转换为ConnectionReplacedNotification，若无法转换，抛出异常
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        /// <exception cref="PrimitiveCastException">无法类型转换时出此异常</exception>
        public static ConnectionReplacedNotification Convert(Message message)
        {
            return ConvertToMessage<ConnectionReplacedNotification>(message);
        }

        public ConnectionReplacedNotification() : base()
        {
        }
    }
}
