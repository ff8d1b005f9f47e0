using System;

namespace Alsaren.IUS.Common.Transfer
{
    /// <summary>
    /// 消息类型标记属性
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class MessageClassAttribute : CustomMessageAttribute
    {
        /// <summary>
        /// 初始化 <see cref="MessageClassAttribute"/> class.
        /// </summary>
        /// <param name="tag">消息项tag。</param>
        public MessageClassAttribute(object tag)
            : base(tag)
        {
        }
    }
}
