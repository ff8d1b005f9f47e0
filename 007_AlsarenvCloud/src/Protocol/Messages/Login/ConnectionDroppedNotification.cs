/*
 * Defines a notification with no payload fields; only its class tag identifies it, and Convert
 * recovers the typed form from a generic Message.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Login
{
    /// <summary>
    /// Declared public, so it can be referenced outside this assembly.
    /// </summary>
    [MessageClass(LoginTagId.ConnectionDroppedNotification)]
    public class ConnectionDroppedNotification : DictionaryMessage
    {
        /// <summary>
        /// 转换为ConnectionDroppedNotification，若无法转换，抛出异常
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        /// <exception cref="PrimitiveCastException">无法类型转换时出此异常</exception>
        public static ConnectionDroppedNotification Convert(Message message)
        {
            return ConvertToMessage<ConnectionDroppedNotification>(message);
        }

        public ConnectionDroppedNotification() : base()
        {
        }
    }
}
