/*
 * Describes a request that sets a course's ApplyState by course id; like BrowseTrainingRequest it
 * derives from DictionaryMessage rather than ClientRequestMessage, and Convert maps a received
 * Message onto it.
 */
using System;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Protocol.Messages.Client.Training
{
    [MessageClass(TrainingTagId.ChangeCourseApplyStateRequest)]
    internal class ChangeCourseApplyStateRequest : DictionaryMessage
    {
        [MessageMember(TrainingTagId.CourseId)]
        public string CourseId { get; set; }
        [MessageMember(TrainingTagId.ApplyState)]
        public ApplyState ApplyState { get; set; }
        public static ChangeCourseApplyStateRequest Convert(Message message)
        {
            return ConvertToMessage<ChangeCourseApplyStateRequest>(message);
        }
    }
}
