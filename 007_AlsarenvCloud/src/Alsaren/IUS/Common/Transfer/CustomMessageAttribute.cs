using System;

namespace Alsaren.IUS.Common.Transfer
{
    /// <summary>
    /// Custom Message Attribute
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public abstract class CustomMessageAttribute : Attribute
    {
        /// <summary>
        /// 获取TagId
        /// </summary>
        public int TagId { get; }

        /// <summary>
        /// 获取TagDescription
        /// </summary>
        public string TagDescription { get; }

        /// <summary>
        /// 用于记录tag，RegisterTag使用
        /// </summary>
        public object TagEnum { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="CustomMessageAttribute"/> class
        /// </summary>
        /// <param name="tag"></param>
        protected CustomMessageAttribute(object tag)
        {
            // The tag must convert to int. An enum value gives its underlying number. A null tag
            // throws at ToString on the next line.
            TagId = Convert.ToInt32(tag);
            // For an enum tag this is the member name. It appears in error messages and duplicate
            // reports.
            TagDescription = tag.ToString();
            // Kept so registration can compare the tag's type with the types it was asked to
            // register.
            TagEnum = tag;
        }

    }


    /// <summary>
    /// The tag keys the list itself, and subTag is the tag for each item in it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class MessageListMemberAttribute : CustomMessageAttribute
    {
        /// <summary>
        /// 获取列表中每个子list的Tagid ,
        /// </summary>
        public int SubTagId { get; }

        /// <summary>
        /// 获取列表中每个子list的Description,
        /// </summary>
        public string SubTagDescription { get; }

        /// <summary>
        /// 构建真正实体类Attribute
        /// </summary>
        /// <param name="tag">对listkv的tag</param>
        /// <param name="subTag">列表中message的tag</param>
        public MessageListMemberAttribute(object tag, object subTag)
            : base(tag)
        {
            // Converted the same way as the main tag. Its id is registered only if no tag already
            // uses it.
            SubTagId = Convert.ToInt32(subTag);
            SubTagDescription = subTag.ToString();
        }
    }
}
