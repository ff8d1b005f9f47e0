using System;

namespace Alsaren.IUS.Common.Transfer
{
    /// <summary>
    ///  Message基本类特性注释
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public abstract class CustomMessageAttribute : Attribute
    {
        /// <summary>
        /// Gets the tag id.
        /// </summary>
        /// <value>
        /// The tag id.
        /// </value>
        public int TagId { get; }

        /// <summary>
        /// Gets the tag description.
        /// </summary>
        /// <value>
        /// The tag description.
        /// </value>
        public string TagDescription { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="CustomMessageAttribute"/> class.
        /// </summary>
        /// <param name="tag">The tag.</param>
        protected CustomMessageAttribute(object tag)
        {
            // The id is the integer value of the tag and the description is its ToString, so an
            // enum member Foo = 5 gives id 5 and description "Foo". The enum's type is what
            // registration filters on.
            TagId = Convert.ToInt32(tag);
            TagDescription = tag.ToString();
            TagEnum = tag;
        }

        /// <summary>
        /// Gets the tag enum.
        /// </summary>
        /// <value>
        /// The tag enum.
        /// </value>
        public object TagEnum { get; }
    }
}
