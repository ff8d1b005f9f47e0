using System;

namespace Alsaren.IUS.Common.Transfer
{
    /// <summary>
    /// Tags a property with the id taken from an enum value or other integer-convertible object.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class MessageMemberAttribute : CustomMessageAttribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MessageMemberAttribute"/> class.
        /// </summary>
        /// <param name="tag">The tag.</param>
        public MessageMemberAttribute(object tag)
            : base(tag)
        {
        }
    }
}
