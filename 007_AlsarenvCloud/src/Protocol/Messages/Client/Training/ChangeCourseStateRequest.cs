/*
 * Describes a request, built on DictionaryMessage, that sets a course's CourseState by course id;
 * Convert maps a received Message onto it.
 */
using System;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Protocol.Messages.Client.Training
{
    [MessageClass(TrainingTagId.ChangeCourseStateRequest)]
    internal class ChangeCourseStateRequest : DictionaryMessage
    {
        [MessageMember(TrainingTagId.CourseId)]
        public string CourseId { get; set; }
        /// <summary>
        /// Shares the State tag with CourseMessage2.State, which also holds a CourseState.
        /// </summary>
        [MessageMember(TrainingTagId.State)]
        public CourseState State { get; set; }
        public static ChangeCourseStateRequest Convert(Message message)
        {
            return ConvertToMessage<ChangeCourseStateRequest>(message);
        }
    }
}
