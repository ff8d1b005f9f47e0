/*
 * Describes a training notification for one course: a list of student speaking states plus a
 * single all-no-speaking flag, built from an incoming Message by Convert.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Training
{
    [MessageClass(TrainingTagId.AllIsNoSpeakingNotification)]
    internal class AllIsNoSpeakingNotification : DictionaryMessage
    {
        [MessageMember(TrainingTagId.CourseId)]
        public string CourseId { get; set; }
        /// <summary>
        /// The first tag keys the whole list and the second keys each StudnetSpeakingStateMessage
        /// element inside it.
        /// </summary>
        [MessageListMember(TrainingTagId.StudnetSpeakingStateMessageList, TrainingTagId.StudnetSpeakingStateMessage)]
        public IEnumerable<StudnetSpeakingStateMessage> SundentSpeakingStates { get; set; }
        // Members the newer client reads.
        [MessageMember(TrainingTagId.IsAllNoSpeaking)]
        public bool IsAllNoSpeaking { get; set; }

        public static AllIsNoSpeakingNotification Convert(Message message)
        {
            return ConvertToMessage<AllIsNoSpeakingNotification>(message);
        }
    }
}
