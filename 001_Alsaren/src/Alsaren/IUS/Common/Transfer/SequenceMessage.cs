/*
 * Wraps one numbered piece of a larger transfer: an index, a total count, and a data message
 * serialized into a binary entry. The public constructor writes these as dictionary entries.
 * Convert reads them back from a received message carrying the SequenceMessage tag and decodes the
 * data message again.
 */
namespace Alsaren.IUS.Common.Transfer
{
    using System;
    using System.Linq;
    using Alsaren.IUS.Common.IO;

    /// <summary>
    /// 表示序列消息，一个序列消息中包含了一个原始消息的局部数据。
    /// </summary>
    public sealed class SequenceMessage : DictionaryMessage
    {
        #region 属性

        /// <summary>
        /// 获取序列消息的序列号，表示该序列消息在原始消息中数据的位置。
        /// </summary>
        public int Index { get; }

        /// <summary>
        /// 获取序列消息的序列总数，表示该序列消息总数。
        /// </summary>
        public int Count { get; }

        /// <summary>
        /// 获取序列消息中实际数据消息。
        /// </summary>
        public Message Data { get; }
        #endregion

        #region 构造
        /// <summary>
        /// 构造函数，从指定的参数初始化消息的序号，总数以及数据。
        /// </summary>
        /// <param name="index">序列消息的序号。</param>
        /// <param name="count">序列消息的序列总数。</param>
        /// <param name="data">实际的序列数据。</param>
        public SequenceMessage(int index, int count, Message data)
            : base(SystemTags.SequenceMessage)
        {
            this.Index = index;
            this.Count = count;
            this.Data = data;

            var countElement = new Message(SystemTags.SequenceCount, new IntegerElement(this.Count));
            this.AddMessage(countElement);

            var indexElement = new Message(SystemTags.SequenceIndex, new IntegerElement(this.Index));
            this.AddMessage(indexElement);

            // data is serialized once here, so values set on its scalar elements afterwards are
            // not in the stored entry, even though Data still refers to the same object.
            var dataBuffer = data.GetBuffer();
            var dataElement = new Message(SystemTags.SequenceData, new BufferElement(dataBuffer));
            this.AddMessage(dataElement);
        }

        private SequenceMessage(Message message)
            : base(message)
        {
            this.Index = GetElement<IntegerElement>(SystemTags.SequenceIndex).Value;
            this.Count = GetElement<IntegerElement>(SystemTags.SequenceCount).Value;

            var dataBuffer = GetElement<BufferElement>(SystemTags.SequenceData).Value;
            // Decodes the stored buffer into a fresh Message, which needs its tags registered like
            // any other read.
            this.Data = Message.FromBuffer(dataBuffer);
        }
        #endregion

        #region 功能方法

        /// <summary>
        /// 转换Message为SequenceMessage。
        /// </summary>
        /// <returns></returns>
        internal static SequenceMessage Convert(Message message)
        {
            SequenceMessage sequenceMessage = null;

            try
            {
                // != goes through MessageTag equality, which needs the same id, type and runtime
                // type. Decoded tags are the registered instances, so a message read from a buffer
                // matches. Any failure while rebuilding returns null.
                if (message.Tag != SystemTags.SequenceMessage)
                {
                    return null;
                }

                sequenceMessage = new SequenceMessage(message);
            }
            catch (Exception)
            {
            }

            return sequenceMessage;
        }
        #endregion //End of 功能方法
    }
}
