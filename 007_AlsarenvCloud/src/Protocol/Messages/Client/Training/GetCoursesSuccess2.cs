/*
 * Returns a list of CourseMessage2 records; the list is keyed by Courses and each element by
 * CourseMessage2, the same tag that class declares for itself.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Training
{
    [MessageClass(TrainingTagId.GetCoursesSuccess2)]
    internal class GetCoursesSuccess2 : DictionaryMessage
    {
        [MessageListMember(TrainingTagId.Courses, TrainingTagId.CourseMessage2)]
        public IReadOnlyList<CourseMessage2> Courses { get; set; }
        public static GetCoursesSuccess2 Convert(Message message)
        {
            return ConvertToMessage<GetCoursesSuccess2>(message);
        }
    }
}
