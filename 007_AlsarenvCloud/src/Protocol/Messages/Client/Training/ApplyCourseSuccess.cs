/*
 * Describes the success reply to a course application, carrying the course id and the conversation
 * id; Convert maps a received Message onto it.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Training
{
    [MessageClass(TrainingTagId.ApplyCourseSuccess)]
    internal class ApplyCourseSuccess : DictionaryMessage
    {
        [MessageMember(TrainingTagId.CourseId)]
        public string CourseId { get; set; }
        [MessageMember(TrainingTagId.ConversationId)]
        public string ConversationId { get; set; }
        // Members the newer client reads.
        [MessageMember(TrainingTagId.CredentialCode)]
        public string CredentialCode { get; set; }

        /// <summary>
        /// Hands the Message to the inherited ConvertToMessage with this type as the target and
        /// returns that result unchanged.
        /// </summary>
        public static ApplyCourseSuccess Convert(Message message)
        {
            return ConvertToMessage<ApplyCourseSuccess>(message);
        }
    }
}
