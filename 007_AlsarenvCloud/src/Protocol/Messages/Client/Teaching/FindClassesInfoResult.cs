/*
 * Returns a list of ClassMessage records.
 */
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Teaching
{
    [MessageClass(TeachingTagId.FindClassesInfoResult)]
    public class FindClassesInfoResult : DictionaryMessage
    {
        /// <summary>
        /// Each element is tagged ClassMessage inside the Classes list tag.
        /// </summary>
        [MessageListMember(TeachingTagId.Classes, TeachingTagId.ClassMessage)]
        public List<ClassMessage> Classes { get; set; }

        /// <summary>
        /// Typed Convert that hides any inherited one.
        /// </summary>
        public static new FindClassesInfoResult Convert(Message message)
        {
            return ConvertToMessage<FindClassesInfoResult>(message);
        }
    }
}
