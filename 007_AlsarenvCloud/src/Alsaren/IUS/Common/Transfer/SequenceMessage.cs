/*
 * Wraps one piece of a sequenced transfer as a dictionary message carrying its index, the total
 * count and the piece's own message serialized to a buffer. The public constructor builds that
 * structure for sending; the private one, reached through Convert, parses it back and rebuilds the
 * inner Message with Message.FromBuffer. Convert returns null for messages with another tag or
 * that fail to parse.
 */
using System;
using Alsaren.IUS.Common.IO;

namespace Alsaren.IUS.Common.Transfer
{
    /// <summary>
    /// SequenceMessage is a kind of message used to transfer large message or transfer unlimit data length.<br/>
    /// It will also generate request and result request, each request on each sequence,
    /// after all data have receiveds, system will notify result with the issued request on first sequence.
    /// </summary>
    public sealed class SequenceMessage : DictionaryMessage
    {
        /// <summary>
        /// Gets current sequence's index.
        /// </summary>
        public int Index { get; }

        /// <summary>
        /// Gets total sequences count.
        /// </summary>
        public int Count { get; }

        /// <summary>
        /// Gets the sequence data.
        /// </summary>
        public Message Data { get; }


        public SequenceMessage(int index, int count, Message data)
            : base(SystemTags.SequenceMessage)
        {
            Index = index;
            Count = count;
            Data = data;

            //添加了序列计数包
            var sizeMsg = new Message(SystemTags.SequenceCount, new IntegerElement(Count));
            // The count child is added first, then the index, then the data; the parsing
            // constructor looks each up by tag rather than by position.
            AddMessage(sizeMsg);

            //添加了序列的索引
            var indexMsg = new Message(SystemTags.SequenceIndex, new IntegerElement(Index));
            AddMessage(indexMsg);

            //添加了内容
            IBuffer buffer = data.GetBuffer();
            // The inner message travels as a BufferElement built from data.GetBuffer(); a null
            // data argument fails at that call.
            var dataMsg = new Message(SystemTags.SequenceData, new BufferElement(buffer));
            AddMessage(dataMsg);
        }

        //序列消息类型
        private SequenceMessage(Message message)
            : base(message)
        {
            // Each lookup throws if its element is missing or of the wrong type, which Convert
            // turns into null.
            Index = GetElement<IntegerElement>(SystemTags.SequenceIndex).Value;
            Count = GetElement<IntegerElement>(SystemTags.SequenceCount).Value;
            // Data is a new Message rebuilt from the buffer, not the sender's original object.
            Data = Message.FromBuffer(GetElement<BufferElement>(SystemTags.SequenceData).Value);
        }
        //消息格式的转换：从普通消息转为序列消息
        internal static SequenceMessage Convert(Message message)
        {
            SequenceMessage sequenceMessage = null;
            try
            {
                //判断消息的标签是否为序列消息
                if (message.Tag != SystemTags.SequenceMessage)
                {
                    // Here the tag itself is compared, unlike ResultMessage.Convert, which
                    // compares tag ids.
                    return null;
                }
                else
                {
                    sequenceMessage = new SequenceMessage(message);
                }
            }
            catch (Exception)
            {
            }

            // Stays null when the constructor threw, since the empty catch discards the exception.
            return sequenceMessage;
        }
    }
}
