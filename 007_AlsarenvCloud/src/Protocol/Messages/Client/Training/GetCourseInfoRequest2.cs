/*
 * Describes a paged course-info request with a keyword; Convert maps a received Message onto this
 * type.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Training
{
    [MessageClass(TrainingTagId.GetCourseInfoRequest2)]
    internal class GetCourseInfoRequest2 : ClientRequestMessage
    {
        [MessageMember(TrainingTagId.PageIndex)]
        public int PageIndex { get; set; }
        [MessageMember(TrainingTagId.PageSize)]
        public int PageSize {get;set;}
        /// <summary>
        /// The property is Keyword but the tag is KeyWord, the same tag FindCoursesByFilterRequest2
        /// uses for its KeyWord property.
        /// </summary>
        [MessageMember(TrainingTagId.KeyWord)]
        public string Keyword {get;set;}

        public static GetCourseInfoRequest2 Convert(Message message)
        {
            return ConvertToMessage<GetCourseInfoRequest2>(message);
        }
    }
}
