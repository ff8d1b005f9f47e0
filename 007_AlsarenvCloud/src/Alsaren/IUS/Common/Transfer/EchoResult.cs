/*
 * Reply to a heartbeat: an EchoResult-tagged dictionary message that carries the token back as a
 * string under EchoToken. Convert returns null for any other tag, and for any exception while
 * reading the token, for example a missing EchoToken entry or one holding a non-string element.
 */
using System;

namespace Alsaren.IUS.Common.Transfer
{
    /// <summary>
    /// 对心跳请求的应答
    /// </summary>
    internal class EchoResult : DictionaryMessage
    {
        /// <summary>
        /// 心跳令牌
        /// </summary>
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
                return null;
            }
        }
    }
}
