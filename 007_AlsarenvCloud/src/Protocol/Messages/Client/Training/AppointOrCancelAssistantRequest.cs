/*
 * Describes a client request that names one assistant for a course together with an IsAppoint
 * flag; Convert maps a received Message onto this type.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Training
{
    [MessageClass(TrainingTagId.AppointOrCancelAssistantRequest)]
    internal class AppointOrCancelAssistantRequest : ClientRequestMessage
    {
        [MessageMember(TrainingTagId.CourseId)]
        public string CourseId { get; set; }
        [MessageMember(TrainingTagId.AssistantId)]
        public string AssistantId { get; set; }
        /// <summary>
        /// A bool defaults to false, so a request built without setting this flag carries false.
        /// </summary>
        [MessageMember(TrainingTagId.IsAppoint)]
        public bool IsAppoint { get; set; }
        public static AppointOrCancelAssistantRequest Convert(Message message)
        {
            return ConvertToMessage<AppointOrCancelAssistantRequest>(message);
        }
    }
}
