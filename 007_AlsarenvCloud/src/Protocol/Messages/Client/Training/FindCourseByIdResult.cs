/*
 * Wraps a single CourseMessage2 under the tag that CourseMessage2 also declares as its own class
 * tag; Convert maps a received Message onto this type.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Training
{
    [MessageClass(TrainingTagId.FindCourseByIdResult)]
    internal class FindCourseByIdResult : DictionaryMessage
    {
        [MessageMember(TrainingTagId.CourseMessage2)]
        public CourseMessage2 Course { get; set; }
        public static FindCourseByIdResult Convert(Message message)
        {
            return ConvertToMessage<FindCourseByIdResult>(message);
        }
    }
}
