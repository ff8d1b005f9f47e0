/*
 * Identifies a message field by an integer id and a transfer type, and keeps a process-wide
 * registry of tags by id that the message reader uses to validate incoming tags. A tag serializes
 * as two Int32 parts, id then type code. Equality compares id and type and ignores the
 * description; the object-level Equals and the operators also require the same runtime type.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.IO;

namespace Alsaren.IUS.Common.Transfer
{
    /// <summary>
    /// 传输消息的标签，用于标示传输的数据类型以及标识。
    /// </summary>

    public class MessageTag : IEquatable<MessageTag>
    {
        #region 字段

        /// <summary>
        /// 已经注册的标签缓存。
        /// </summary>
        private static readonly System.Collections.Concurrent.ConcurrentDictionary<int, MessageTag> RegisterdTags = new System.Collections.Concurrent.ConcurrentDictionary<int, MessageTag>();

        #endregion


        #region 属性
        public int Id { get; }
        public string Description { get; }
        public TransferType TransferType { get; }
        #endregion


        #region 构造函数
        private MessageTag()
        {
        }

        public MessageTag(int id, string description, TransferType type)
            : this()
        {
            this.TransferType = type;
            this.Description = description;
            this.Id = id;
        }
        #endregion //构造函数使用

        #region 静态方法

        /// <summary>
        /// Returns null when the id has not been registered.
        /// </summary>
        public static MessageTag GetRegisteredTag(int tagId)
        {
            MessageTag tag;
            RegisterdTags.TryGetValue(tagId, out tag);
            return tag;
        }

        public static bool ContainTag(int tagId)
        {
            return RegisterdTags.ContainsKey(tagId);
        }



        #endregion //静态方法

        #region 功能方法
        /// <summary>
        /// 注册指定标签
        /// </summary>
        /// <param name="tag"></param>
        /// <returns></returns>
        public static bool RegisterTag(MessageTag tag)
        {
            // The first registration for an id wins. A later tag with the same id is not stored
            // and false is returned, even if its type or description differs.
            // Initializers of the client and server parts may register at the same time.
            return RegisterdTags.TryAdd(tag.Id, tag);
        }

        public IBuffer GetBuffer()
        {
            var buffer = new CompositBuffer();
            // Written in the order CreateTag reads it: id, then type code.
            buffer.Add(new ByteBuffer(BitConverter.GetBytes(this.Id)));
            buffer.Add(new ByteBuffer(BitConverter.GetBytes((int)this.TransferType)));
            return buffer;
        }

        #endregion

        #region 操作符

        #region IEquatable接口方法


        /// <summary>
        /// Compares Id and TransferType only, so tags with different descriptions can still be
        /// equal.
        /// </summary>
        public bool Equals(MessageTag other)
        {
            if (other is null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return this.Id == other.Id && this.TransferType == other.TransferType;
        }
        #endregion

        public override bool Equals(object obj)
        {
            if (obj is null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // Unlike Equals(MessageTag), this also requires the same runtime type, so a SystemTag
            // and a plain MessageTag with the same id and type are not equal here.
            if (obj.GetType() != this.GetType())
            {
                return false;
            }

            return Equals((MessageTag)obj);
        }

        public override int GetHashCode()
        {
            // Multiplication binds tighter than XOR: Id 2 with type code 3 gives 794 ^ 3 = 793.
            return this.Id * 397 ^ (int)this.TransferType;
        }

        public static bool operator ==(MessageTag left, MessageTag right)
        {
            // object.Equals calls the virtual Equals(object) above, so == also requires the same
            // runtime type. Two nulls compare equal.
            return Equals(left, right);
        }

        public static bool operator !=(MessageTag left, MessageTag right)
        {
            return Equals(left, right) == false;
        }
        #endregion

        public override string ToString()
        {
            return $"[{this.TransferType}]{this.Description},TagId:{this.Id}";
        }
    }
}
