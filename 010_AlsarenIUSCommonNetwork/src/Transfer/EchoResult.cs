/*
 * Heartbeat reply message mirroring EchoRequest. It carries the token under SystemTags.EchoToken,
 * and Convert rebuilds it from a received Message tagged SystemTags.EchoResult, returning null for
 * any other tag or on failure.
 */
using System;
using IBuffer = Alsaren.IUS.Common.IO.IBuffer;

namespace Alsaren.IUS.Common.Network.Transfer
{
    /// <summary>
    /// 心跳结果包
    /// </summary>
    public class EchoResult : DictionaryMessage, INoEncryptionMessage, ISystemMessage
    {
        public string Token { get; }

        public EchoResult(string token)
            : base(SystemTags.EchoResult)
        {
            Token = token;
            AddMessage(SystemTags.EchoToken, new StringElement(token));
        }

        private EchoResult(Message message)
            : base(message)
        {
            // Reads the token from the copied message's elements; if this throws, Convert catches
            // it and returns null.
            Token = GetElement<StringElement>(SystemTags.EchoToken).Value;
        }

        public static EchoResult Convert(Message message)
        {
            try
            {
                if (message.Tag != SystemTags.EchoResult)
                {
                    return null;
                }
                return new EchoResult(message);
            }
            catch (Exception)
            {
            }
            return null;
        }
    }
}
