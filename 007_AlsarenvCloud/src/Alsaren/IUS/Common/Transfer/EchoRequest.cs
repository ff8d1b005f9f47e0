/*
 * Heartbeat request: an Echo-tagged dictionary message that carries its token as a string under
 * EchoToken. Convert rebuilds one from a received message. It returns null when the tag is not
 * Echo, or when reading the token throws, such as when the EchoToken entry is missing or is not a
 * string.
 */
using System;

namespace Alsaren.IUS.Common.Transfer
{
    /// <summary>
    /// 心跳包
    /// </summary>
    internal class EchoRequest : DictionaryMessage
    {
        /// <summary>
        /// 心跳令牌
        /// </summary>
        public string Token { get; }

        public EchoRequest(string token)
            : base(SystemTags.Echo)
        {
            Token = token;
            AddMessage(SystemTags.EchoToken, new StringElement(token));
        }

        private EchoRequest(Message message)
            : base(message)
        {
            Token = GetElement<StringElement>(SystemTags.EchoToken).Value;
        }

        public static EchoRequest Convert(Message message)
        {
            try
            {
                if (message.Tag != SystemTags.Echo)
                {
                    return null;
                }

                return new EchoRequest(message);
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
