/*
 * Describes a client request that turns one live mode of a course on or off; Convert maps a
 * received Message onto it.
 */
using System;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Protocol.Messages.Client.Training
{
    [MessageClass(TrainingTagId.ChangeLiveActiveRequest)]
    internal class ChangeLiveActiveRequest : ClientRequestMessage
    {
        [MessageMember(TrainingTagId.CourseId)]
        public string CourseId { get; set; }
        [MessageMember(TrainingTagId.LiveMode)]
        public LiveMode LiveMode { get; set; }
        /// <summary>
        /// One request carries one LiveMode and one flag, so switching several modes takes several
        /// requests.
        /// </summary>
        [MessageMember(TrainingTagId.IsActive)]
        public bool IsActive { get; set; }

        public static ChangeLiveActiveRequest Convert(Message message)
        {
            return ConvertToMessage<ChangeLiveActiveRequest>(message);
        }
    }
}
