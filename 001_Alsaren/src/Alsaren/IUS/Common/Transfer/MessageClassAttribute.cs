using System;

namespace Alsaren.IUS.Common.Transfer
{
    /// <summary>
    ///     消息Class类特性注释
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class MessageClassAttribute : CustomMessageAttribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MessageClassAttribute"/> class.
        /// </summary>
        /// <param name="tag">The tag.</param>
        public MessageClassAttribute(object tag)
            : base(tag)
        {
        }
    }
}
