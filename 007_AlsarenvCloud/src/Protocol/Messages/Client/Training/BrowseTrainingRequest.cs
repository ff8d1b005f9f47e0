/*
 * Describes a request naming a user, one training item and that item's TrainingType; unlike the
 * ClientRequestMessage types here it derives from DictionaryMessage, and Convert maps a received
 * Message onto it.
 */
using System;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Protocol.Messages.Client.Training
{
    [MessageClass(TrainingTagId.BrowseTrainingRequest)]
    internal class BrowseTrainingRequest : DictionaryMessage
    {
        [MessageMember(TrainingTagId.UserId)]
        public string UserId { get; set; }
        [MessageMember(TrainingTagId.ItemId)]
        public string ItemId { get; set; }
        /// <summary>
        /// Enum-typed member; an unset value holds the enum's zero value.
        /// </summary>
        [MessageMember(TrainingTagId.TrainingType)]
        public TrainingType TrainingType { get; set; }

        public static BrowseTrainingRequest Convert(Message message)
        {
            return ConvertToMessage<BrowseTrainingRequest>(message);
        }
    }
}
