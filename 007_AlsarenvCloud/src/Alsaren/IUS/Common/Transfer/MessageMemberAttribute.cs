using System;

namespace Alsaren.IUS.Common.Transfer
{
    /// <summary>
    /// 消息类型标记属性
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class MessageMemberAttribute : CustomMessageAttribute
    {
        /// <summary>
        /// 初始化 <see cref="MessageMemberAttribute"/> class.
        /// </summary>
        /// <param name="tag">消息项tag。</param>
        public MessageMemberAttribute(object tag)
            : base(tag)
        {
        }
    }
}
