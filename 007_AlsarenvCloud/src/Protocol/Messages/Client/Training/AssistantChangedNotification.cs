/*
 * Describes a notification that one student's assistant status in a course changed, with
 * IsAssistant giving the status; Convert maps a received Message onto it.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Training
{
    [MessageClass(TrainingTagId.AssistantChangedNotification)]
    internal class AssistantChangedNotification : DictionaryMessage
    {
        [MessageMember(TrainingTagId.CourseId)]
        public string CourseId { get; set; }
        [MessageMember(TrainingTagId.StudentId)]
        public string StudentId { get; set; }
        [MessageMember(TrainingTagId.IsAssistant)]
        public bool IsAssistant { get; set; }
        /// <summary>
        /// Returns whatever the inherited ConvertToMessage produces for this type, unchanged.
        /// </summary>
        public static AssistantChangedNotification Convert(Message message)
        {
            return ConvertToMessage<AssistantChangedNotification>(message);
        }
    }
}
