/*
 * Packages a message together with a transfer token as a dictionary message with two entries: the
 * token id as a string and the inner message's serialized buffer. The public constructor builds
 * those entries. Convert parses a received buffer, checks its tag and hands it to the private
 * constructor, which reads both entries back and rebuilds the token and the inner message. Any
 * parse or construction failure is logged and turned into a null result.
 */
using Alsaren.IUS.Common.IO;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Network.Leaf;

namespace Alsaren.IUS.Common.Network.Transfer
{
    /// <summary>
    /// The TransferMessage is a message including the specified message and the transfer token.
    /// </summary>
    /// <seealso cref="Alsaren.IUS.Common.Network.Transfer.DictionaryMessage" />
    public sealed class TransferMessage : DictionaryMessage
    {
        /// <summary>
        /// Gets the TransferToken.
        /// </summary>
        public TransferToken Token { get; }

        /// <summary>
        /// Gets the data.
        /// </summary>
        /// <value>The data.</value>
        public Message Data { get; }

        /// <summary>
        /// Initializes a new instance with a message and a token.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <param name="data">The data.</param>
        public TransferMessage(TransferToken token, Message data) : base(SystemTags.TransferMessage)
        {
            this.Token = token;
            this.Data = data;

            // Only the token's Id is sent; the receiving side rebuilds a TransferToken from that
            // id alone.
            Message tokenMessage = new Message(SystemTags.TransferTokenId, new StringElement(Token.Id));

            this.AddMessage(tokenMessage);

            var buffer = data.GetBuffer();

            Message dataMessage =
                new Message(SystemTags.TransferData, new BufferElement(buffer));

            this.AddMessage(dataMessage);
        }

        /// <summary>
        /// Initializes a new instance by the specified buffer.
        /// </summary>
        /// <param name="message">The message.</param>
        private TransferMessage(Message message) : base(message)
        {
            string tokenId = this.GetElement<StringElement>(SystemTags.TransferTokenId).Value;
            this.Token = new TransferToken(tokenId);
            var dataBufferElement = this.GetElement<BufferElement>(SystemTags.TransferData);
            this.Data = Message.FromBuffer(dataBufferElement.Value);
        }

        /// <summary>
        /// Convert a buffer into the transfer message.
        /// </summary>
        /// <param name="buffer">The buffer.</param>
        /// <returns></returns>
        public static TransferMessage Convert(IBuffer buffer)
        {
            Message message = null;
            try
            {
                // A buffer that cannot be parsed is logged here and leaves message null, so
                // Convert returns null.
                message = Message.FromBuffer(buffer);
            }
            catch (System.Exception e)
            {
                Logger.WriteLineError($"Get message from buffer failed:{e}");
            }

            if (message != null)
            {
                // A valid message with any other tag is not treated as an error: it just yields
                // null without logging.
                if (message.Tag != SystemTags.TransferMessage)
                {
                    return null;
                }

                TransferMessage tm = null;

                try
                {
                    tm = new TransferMessage(message);
                }
                catch (System.Exception e)
                {
                    // The log records the root element's transfer type, or "null" when there is no
                    // element, plus the element's string form, to show why the token or data entry
                    // could not be read.
                    var messgaeElementType = message.Element == null ? "null" : message.Element.TransferType.ToString();
                    var messgaeElement =  message.Element?.ToString();
                    Logger.WriteLineError($"Convert TransferMessage failed:{e},Message Element:{messgaeElementType}, Message:{messgaeElement}");
                }

                return tm;
            }

            return null;
        }
    }
}
