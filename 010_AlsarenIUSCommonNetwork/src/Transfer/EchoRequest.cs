/*
 * Heartbeat request message. The constructor stores a token under SystemTags.EchoToken, and
 * Convert turns a received Message back into an EchoRequest. Convert yields null when the tag is
 * not SystemTags.Echo or when reading the token fails.
 */
using System;

namespace Alsaren.IUS.Common.Network.Transfer
{
    /// <summary>
    /// 心跳数据包
    /// </summary>
    public class EchoRequest : DictionaryMessage, INoEncryptionMessage, ISystemMessage
    {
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
            // Any exception while building, e.g. from reading the token element, is swallowed, so
            // callers only need a null check.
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
            }
            return null;
        }
    }
}
