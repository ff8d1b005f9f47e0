using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.IO;

namespace Alsaren.IUS.Common.Transfer
{
    /// <summary>
    /// 消息传输的标记类型
    /// </summary>
    public class MessageTag : IEquatable<MessageTag>
    {
        /// <summary>
        /// 已注册的Tags
        /// </summary>
        private static readonly Dictionary<int, MessageTag> RegisterdTags = new Dictionary<int, MessageTag>();

        /// <summary>
        /// Tag标识
        /// </summary>
        public int Id { get; }

        /// <summary>
        /// Tag描述
        /// </summary>
        public string Description { get; }

        /// <summary>
        /// Tag的传输类型
        /// </summary>
        public TransferType TransferType { get; }

        /// <summary>
        /// MessageTag
        /// </summary>
        private MessageTag()
        {
        }

        /// <summary>
        /// 根据给定TagId,Description和传输类型创建一个<see cref="MessageTag"/>实例
        /// </summary>
        /// <param name="id">tag Id</param>
        /// <param name="description">tag描述</param>
        /// <param name="type">标记传输的类型</param>
        public MessageTag(int id, string description, TransferType type)
            : this()
        {
            TransferType = type;
            Description = description;
            this.Id = id;
        }

        /// <summary>
        /// 获取已注册的<see cref="MessageTag"/>实例，如果tagId未注册，将返回null。
        /// </summary>
        /// <param name="tagId">tag标识Id</param>
        /// <returns><see cref="MessageTag"/>实例</returns>
        public static MessageTag GetRegisteredTag(int tagId)
        {
            // Returns null for an unregistered id rather than throwing.
            MessageTag tag;
            RegisterdTags.TryGetValue(tagId, out tag);
            return tag;
        }

        /// <summary>
        /// 判断指定的tagId是否已经存在
        /// </summary>
        /// <param name="tagId">tagId标识Id</param>
        public static bool ContainTag(int tagId)
        {
            return RegisterdTags.ContainsKey(tagId);
        }

        /// <summary>
        /// 创建一个Tag <see cref="MessageTag"/>实例，并注册到MessageTagFactory
        /// </summary>
        /// <param name="tag"><see cref="MessageTag"/>实例</param>
        /// <returns>是否成功创建</returns>
        public static bool RegisterTag(MessageTag tag)
        {
            // The first tag registered for an Id wins; a later one with the same Id returns false
            // and is not stored, even if its type or description differs.
            if (!RegisterdTags.ContainsKey(tag.Id))
            {
                RegisterdTags.Add(tag.Id, tag);
                return true;
            }

            return false;
        }

        /// <summary>
        /// 获取MessageTag的字节缓冲区类型
        /// </summary>
        /// <returns>字节缓冲区类型</returns>
        public IBuffer GetBuffer()
        {
            // Eight bytes in two parts, which CreateTag reads back in this same order.
            var buffer = new CompositBuffer();

            // 这四个字节表示为Id
            buffer.Add(new ByteBuffer(BitConverter.GetBytes(Id)));

            // 紧接着的四个字节表示TransferType
            buffer.Add(new ByteBuffer(BitConverter.GetBytes((int)TransferType)));

            return buffer;
        }

        #region Equatable

        /// <summary>
        /// 对象的Equatable
        /// </summary>
        /// <param name="other">other message tag</param>
        /// <returns>bool</returns>
        public bool Equals(MessageTag other)
        {
            if (other == null) return false;
            if (ReferenceEquals(this, other)) return true;
            // Description is ignored; Id and transfer type alone decide equality.
            return this.Id == other.Id && this.TransferType == other.TransferType;
        }

        /// <summary>
        /// 判断实例是否相等
        /// </summary>
        /// <param name="obj">object</param>
        /// <returns>bool</returns>
        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Only the exact same runtime type can compare equal.
            if (obj.GetType() != this.GetType()) return false;
            return Equals((MessageTag)obj);
        }

        /// <summary>
        /// 返回hash code
        /// </summary>
        /// <returns>int</returns>
        public override int GetHashCode()
        {
            unchecked
            {
                // unchecked lets large Ids wrap instead of throwing. Example: Id 3 with a type
                // value of 1 gives 1191 ^ 1 = 1190.
                return (Id * 397) ^ (int)TransferType;
            }
        }

        /// <summary>
        /// 判断left是等于right
        /// </summary>
        /// <param name="left">left</param>
        /// <param name="right">right</param>
        public static bool operator ==(MessageTag left, MessageTag right)
        {
            // object.Equals handles nulls: two nulls are equal, one null is not, otherwise the
            // override above runs.
            return Equals(left, right);
        }

        /// <summary>
        /// 判断left是与right是否不相同
        /// </summary>
        /// <param name="left">left</param>
        /// <param name="right">right</param>
        public static bool operator !=(MessageTag left, MessageTag right)
        {
            return !Equals(left, right);
        }

        #endregion

        /// <summary>
        /// 将MessageTag实例转化为字符串
        /// </summary>
        /// <returns>string</returns>
        public override string ToString()
        {
            return $"[{TransferType}]{Description},TagId:{Id}";
        }
    }
}
