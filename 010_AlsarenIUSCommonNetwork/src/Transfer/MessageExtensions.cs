/*
 * Defines attributes that bind classes and properties to message tags. Each attribute takes its
 * tag as an object, usually an enum member, and keeps three views of it: the numeric id, the text
 * form and the original value.
 */
using System;
using System.Linq;
using Alsaren.IUS.Common.IO;
using Alsaren.IUS.Common.Utilities;

namespace Alsaren.IUS.Common.Network.Transfer
{
    [AttributeUsage(AttributeTargets.Property)]
    public class MessageMemberAttribute : CustomMessageAttribute
    {
        public MessageMemberAttribute(object tag): base(tag)
        {
            
        }
    }
    [AttributeUsage(AttributeTargets.Class)]
    public class MessageClassAttribute : CustomMessageAttribute
    {
        public MessageClassAttribute(object tag) : base(tag)
        {

        }

    }
    [AttributeUsage(AttributeTargets.All)]
    public abstract class CustomMessageAttribute : Attribute
    {
        public int TagId { get; }

        public string TagDescription { get; }

        protected CustomMessageAttribute(object tag)
        {
            // Convert.ToInt32 reads an enum's underlying number, so a member whose value is 5
            // gives TagId 5, while TagDescription holds the member's name.
            TagId= Convert.ToInt32(tag);
            TagDescription = tag.ToString();
            TagEnum = tag;
        }

        public object TagEnum { get; }
    }
    [AttributeUsage(AttributeTargets.Property)]
    public class MessageListMemberAttribute : CustomMessageAttribute
    {
        public int SubTagId { get; }
        public string SubTagDescription { get; }

        /// <summary>
        /// Adds a second tag for the items of a list property, converted the same way as the main
        /// tag.
        /// </summary>
        public MessageListMemberAttribute(object tag,object subTag): base(tag)
        {
            SubTagId = Convert.ToInt32(subTag);
            SubTagDescription = subTag.ToString();
        }
    }
}
