/*
 * Carries a message to a remote side together with a transfer token. The token id goes in as a
 * string element, and the inner message is serialized to a buffer element. Convert reverses this
 * from a received IBuffer: it parses the buffer into a Message, checks for the TransferMessage
 * tag, and rebuilds the token and inner message. Every failure is logged and turned into null.
 */
using System;
using Alsaren.IUS.Common.IO;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Network.Leaf;

namespace Alsaren.IUS.Common.Transfer
{
    /// <summary>
    /// Message used to transfer binary data to remote with official token.
    /// </summary>
    internal sealed class TransferMessage : DictionaryMessage
    {
        /// <summary>
        /// Gets the transfer token.
        /// </summary>
        public TransferToken Token { get; }

        /// <summary>
        /// Gets the actual message data.
        /// </summary>
        public Message Data { get; }


        /// <summary>
        /// Create a new instance of TransferMessage
        /// </summary>
        /// <param name="token">Transfer token to transfer.</param>
        /// <param name="data">Actual data to transfer.</param>
        public TransferMessage(TransferToken token, Message data)
            : base(SystemTags.TransferMessage)
        {
            Token = token;
            Data = data;
            // Only the token's Id is sent; the receiving constructor builds a new TransferToken
            // from that string.
            var tokenMessage = new Message(SystemTags.TransferTokenId, new StringElement(Token.Id));
            AddMessage(tokenMessage);
            // The inner message is flattened with GetBuffer and later rebuilt on the receiving
            // side with Message.FromBuffer.
            IBuffer dataBuffer = data.GetBuffer();
            var dataMessage = new Message(SystemTags.TransferData, new BufferElement(dataBuffer));
            AddMessage(dataMessage);
        }

        private TransferMessage(Message message)
            : base(message)
        {
            StringElement stringElement = GetElement<StringElement>(SystemTags.TransferTokenId);
            string tokenid = stringElement.Value;
            // Token is a new object made from the id, not the sender's instance.
            Token = new TransferToken(tokenid);
            BufferElement bufferElement = GetElement<BufferElement>(SystemTags.TransferData);
            // Throws if the TransferData element is missing or is not a BufferElement; Convert
            // catches this.
            Data = Message.FromBuffer(bufferElement.Value);
        }

        /// <summary>
        /// Returns null in three cases: the buffer does not parse, the tag is not TransferMessage,
        /// or the fields cannot be read.
        /// </summary>
        internal static TransferMessage Convert(IBuffer buffer)
        {
            Message message = null;
            try
            {
                message = FromBuffer(buffer);
            }
            catch (Exception ex)
            {
                // A parse failure is logged and message stays null, which leads to the final
                // return null.
                Logger.WriteLineError(string.Format("Get message from buffer failed:{0}", ex));
            }

            if (message != null)
            {
                // Compares tag objects directly, which depends on SystemTags.Initialize having
                // created the single TransferMessage instance.
                if (message.Tag != SystemTags.TransferMessage)
                {
                    return null;
                }
                else
                {
                    TransferMessage transferMessage = null;
                    try
                    {
                        transferMessage = new TransferMessage(message);
                    }
                    catch (Exception ex)
                    {
                        // The log line records the element's transfer type, or "null" when there
                        // is no element, together with the exception and the element text.
                        string msgElement;
                        if (message.Element == null)
                        {
                            msgElement = "null";
                        }
                        else
                        {
                            msgElement = message.Element.TransferType.ToString();
                        }

                        string msg = message.Element?.ToString();

                        Logger.WriteLineError(string.Format("Convert TransferMessage failed:{0},Message Element:{1}, Message:{2}", ex, msgElement, msg));
                    }

                    // Still null here if construction threw.
                    return transferMessage;
                }
            }

            // Reached only when the buffer could not be parsed into a message.
            return null;
        }
    }
}
