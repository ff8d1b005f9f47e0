using Alsaren.IUS.Common.Transfer;
using System.Collections.Generic;
using Alsaren.vCloud.Protocol.Infrastructures;

#if MobileApp
using IMessage = Alsaren.IUS.Common.Transfer.Message;
#endif

namespace Alsaren.vCloud.Protocol.Messages.Client.Training
{
    #region class SetStudentSpeakingStateRequest : DictionaryMessage

    /// <summary>
    /// Represents the request to set student speaking state.
    /// </summary>
    [MessageClass(TrainingTagId.SetStudentSpeakingStateRequest)]
    internal class SetStudentSpeakingStateRequest : DictionaryMessage
    {
        #region Properties

        /// <summary>
        /// Gets or sets the course id.
        /// </summary>
        [MessageMember(TrainingTagId.CourseId)]
        public string CourseId { get; set; }

        /// <summary>
        /// Gets or sets the operator id.
        /// </summary>
        [MessageMember(TrainingTagId.OperatorId)]
        public string OperatorId { get; set; }

        /// <summary>
        /// Gets or sets the collection of the student ids.
        /// </summary>
        [MessageListMember(TrainingTagId.StudentIds, TrainingTagId.StudentId)]
        public IEnumerable<string> StudentIds { get; set; }

        /// <summary>
        /// Gets or sets the speaking state.
        /// </summary>
        [MessageMember(TrainingTagId.StudentState)]
        public SpeakingState SpeakingState { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether is all student no speaking.
        /// </summary>
        [MessageMember(TrainingTagId.IsAllNoSpeaking)]
        public bool IsAllNoSpeaking { get; set; }

        #endregion

        #region Static Methods

        /// <summary>
        /// According to the base message instance to create the current message object.
        /// </summary>
        /// <param name="message">The base message instance.</param>
        /// <returns>The instance of <see cref="SetStudentSpeakingStateRequest"/>.</returns>
        public static SetStudentSpeakingStateRequest Convert(IMessage message)
        {
            return ConvertToMessage<SetStudentSpeakingStateRequest>(message);
        }

        #endregion
    }

    #endregion
}
