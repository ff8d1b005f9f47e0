/*
 * Wraps one chunk of a larger payload as a dictionary message that carries its position, the total
 * number of chunks and the chunk's serialized bytes. The public constructor builds the dictionary
 * from an index, a count and a data message. The private constructor reads the same three entries
 * back out of a received message, and Convert is the entry point for that direction. The data
 * travels as a BufferElement holding the inner message's full buffer and is rebuilt with
 * Message.FromBuffer on the way in.
 */
using System;
using Alsaren.IUS.Common.IO;

namespace Alsaren.IUS.Common.Network.Transfer
{
    /// <summary>
    /// The message for support large data transfer.You can seperate the data(the max size of SequenceMessage is 65534 bytes) into serveral sequence messages.
    /// Consider each of the sequence message is the part of the data.
    /// </summary>
    /// <seealso cref="Alsaren.IUS.Common.Network.Transfer.DictionaryMessage" />
    /// <seealso cref="Alsaren.IUS.Common.Network.Transfer.INoEncryptionMessage" />
    /// <seealso cref="Alsaren.IUS.Common.Network.Transfer.ISystemMessage" />
    public sealed class SequenceMessage : DictionaryMessage, INoEncryptionMessage, ISystemMessage
    {
        /// <summary>
        /// Gets the index of this sequence message(the indices are starting from 0).
        /// </summary>
        /// <value>The index.</value>
        public int Index { get; }

        /// <summary>
        /// Gets the total count of the parts of the data.
        /// </summary>
        /// <value>The count.</value>
        public int Count { get; }

        /// <summary>
        /// Gets the data.
        /// </summary>
        /// <value>The data.</value>
        public Message Data { get; }

        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="count">The count.</param>
        /// <param name="data">The data.</param>
        public SequenceMessage(int index, int count, Message data) : base(SystemTags.SequenceMessage)
        {
            Index = index;
            Count = count;
            Data = data;
            // Count, index and data are stored under three distinct system tags, so each can be
            // looked up by tag when the message is read back.
            var countMessage  = new Message(SystemTags.SequenceCount, new IntegerElement(Count));
            AddMessage(countMessage);
            var indexMessage  = new Message(SystemTags.SequenceIndex, new IntegerElement(Index));
            AddMessage(indexMessage);

            //Avoid create dictionaryMessage with two tagMsgID
            if (TransferMessageHelper.IsDictionaryMessage(Data))
            {
                TransferMessageHelper.SetMessageProperties(Data, false);
            }
            // The inner message is serialized only after its properties may have been changed
            // above, so the stored bytes reflect that change.
            var dataBuffer = data.GetBuffer();
            var dataMessage= new Message(SystemTags.SequenceData, new BufferElement(dataBuffer));
            AddMessage(dataMessage);
        }

        /// <summary>
        /// Initializes the new instance by the specified buffer.
        /// </summary>
        /// <param name="message">The message.</param>
        private SequenceMessage(Message message) : base(message)
        {
            this.Index = this.GetElement<IntegerElement>(SystemTags.SequenceIndex).Value;
            this.Count = this.GetElement<IntegerElement>(SystemTags.SequenceCount).Value;
            var dataBufferElement = this.GetElement<BufferElement>(SystemTags.SequenceData);
            // The inner message is parsed eagerly here, so a corrupt data buffer makes
            // construction fail.
            this.Data = Message.FromBuffer(dataBufferElement.Value);
        }

        /// <summary>
        /// Convert a message into the sequence message.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <returns></returns>
        public static SequenceMessage Convert(Message message)
        {
           SequenceMessage sm = null;
            try
            {
                // Returns null when the tag is not SequenceMessage. It also returns null when the
                // message is null or any entry is missing or malformed, because every exception in
                // this block is swallowed and sm stays null.
                if (message.Tag != SystemTags.SequenceMessage)
                {
                    return null;
                }

                sm = new SequenceMessage(message);
            }
            catch (Exception)
            {
            }


            return sm;
        }
    }
}
