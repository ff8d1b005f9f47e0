/*
 * Carries an echo token as a dictionary message tagged SystemTags.EchoResult, storing it under
 * SystemTags.EchoToken as a StringElement. Convert rebuilds an instance from a received message.
 * It returns null when the tag is not EchoResult or when reading the token throws.
 */
using System;

namespace Alsaren.IUS.Common.Transfer
{
    internal class EchoResult : DictionaryMessage
    {
        /// <summary>
        /// Gets the token.
        /// </summary>
        public string Token { get; }

        public EchoResult(string token)
            : base(SystemTags.EchoResult)
        {
            this.Token = token;
            this.AddMessage(SystemTags.EchoToken, new StringElement(token));
        }

        private EchoResult(Message message)
            : base(message)
        {
            // GetElement throws when the token entry is missing or is not a StringElement, and
            // Convert's catch turns that into null.
            this.Token = this.GetElement<StringElement>(SystemTags.EchoToken).Value;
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
