/*
 * Describes a paged course search: a member id, a page index and size, a keyword and a list of
 * CourseFilter entries; Convert maps a received Message onto this type.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Protocol.Messages.Client.Training
{
    [MessageClass(TrainingTagId.FindCoursesByFilterRequest2)]
    internal class FindCoursesByFilterRequest2 : ClientRequestMessage
    {
        [MessageMember(TrainingTagId.MemberId)]
        public string MemberId { get; set; }
        [MessageMember(TrainingTagId.PageIndex)]
        public int PageIndex { get; set; }
        [MessageMember(TrainingTagId.PageSize)]
        public int PageSize { get; set; }
        [MessageMember(TrainingTagId.KeyWord)]
        public string KeyWord { get; set; }
        /// <summary>
        /// Exposed as IReadOnlyList, so callers can index and count filters but cannot add to them
        /// through this property.
        /// </summary>
        [MessageListMember(TrainingTagId.CourseFilters, TrainingTagId.CourseFilter)]
        public IReadOnlyList<CourseFilter> CourseFilters { get; set; }

        public static FindCoursesByFilterRequest2 Convert(Message message)
        {
            return ConvertToMessage<FindCoursesByFilterRequest2>(message);
        }
    }
} 
