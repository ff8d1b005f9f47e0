/*
 * Describes the success reply to a passed-course application: course and conversation ids plus the
 * course's channel list, with Convert mapping a received Message onto it.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Training
{
    [MessageClass(TrainingTagId.ApplyPassedCourseSuccess)]
    internal class ApplyPassedCourseSuccess : DictionaryMessage
    {
        [MessageMember(TrainingTagId.CourseId)]
        public string CourseId { get; set; }
        [MessageMember(TrainingTagId.ConversationId)]
        public string ConversationId { get; set; }
        /// <summary>
        /// Uses the same Channels list tag and ChannelMessage element tag as
        /// CourseMessage2.ChannelDatas, so a change to either tag affects how both types are keyed.
        /// </summary>
        [MessageListMember(TrainingTagId.Channels, TrainingTagId.ChannelMessage)]
        public IEnumerable<ChannelMessage> ChannelDatas { get; set; }

        // Members the newer client reads.
        [MessageMember(TrainingTagId.CredentialCode)]
        public string CredentialCode { get; set; }

        public static ApplyPassedCourseSuccess Convert(Message message)
        {
            return ConvertToMessage<ApplyPassedCourseSuccess>(message);
        }
    }
}
