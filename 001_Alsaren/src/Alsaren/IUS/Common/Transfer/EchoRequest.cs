/*
 * Carries an echo token as a dictionary message tagged SystemTags.Echo, storing it under
 * SystemTags.EchoToken as a StringElement. Convert rebuilds an instance from a received message.
 * It returns null when the tag is not Echo or when reading the token throws.
 */
using System;

namespace Alsaren.IUS.Common.Transfer
{
    internal class EchoRequest : DictionaryMessage
    {
        /// <summary>
        /// Gets the token.
        /// </summary>
        public string Token { get; }

        public EchoRequest(string token)
            : base(SystemTags.Echo)
        {
            this.Token = token;
            this.AddMessage(SystemTags.EchoToken, new StringElement(token));
        }

        private EchoRequest(Message message)
            : base(message)
        {
            // GetElement throws when the token entry is missing or is not a StringElement, and
            // Convert's catch turns that into null.
            this.Token = this.GetElement<StringElement>(SystemTags.EchoToken).Value;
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
            }

            return null;
        }
    }
}
