using System;

namespace Alsaren.IUS.Common.Transfer
{
    /// <summary>
    /// Tags a list property with the list's own tag plus the sub tag used for each item. Ids are
    /// derived the same way as the main tag.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class MessageListMemberAttribute : CustomMessageAttribute
    {
        /// <summary>
        /// Gets the sub tag id.
        /// </summary>
        /// <value>
        /// The sub tag id.
        /// </value>
        public int SubTagId { get; }

        /// <summary>
        /// Gets the sub tag description.
        /// </summary>
        /// <value>
        /// The sub tag description.
        /// </value>
        public string SubTagDescription { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="MessageListMemberAttribute"/> class.
        /// </summary>
        /// <param name="tag">The tag.</param>
        /// <param name="subTag">The sub tag.</param>
        public MessageListMemberAttribute(object tag, object subTag)
            : base(tag)
        {
            // The sub tag's type is not kept, so only the sub id and description are available for
            // registration.
            SubTagId = Convert.ToInt32(subTag);
            SubTagDescription = subTag.ToString();
        }
    }
}
