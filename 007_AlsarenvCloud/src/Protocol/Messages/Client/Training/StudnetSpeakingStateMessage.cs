using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

#if MobileApp
using IMessage = Alsaren.IUS.Common.Transfer.Message;
#endif

namespace Alsaren.vCloud.Protocol.Messages.Client.Training
{
    #region class StudnetSpeakingStateMessage : DictionaryMessage

    /// <summary>
    /// Represents the student speaking state message.
    /// </summary>
    [MessageClass(TrainingTagId.StudnetSpeakingStateMessage)]
    internal class StudnetSpeakingStateMessage : DictionaryMessage
    {
        #region Properties

        /// <summary>
        /// Gets or sets the student id.
        /// <para>StudentId is an <see cref="string"/> that is the id of the student.</para>
        /// </summary>
        [MessageMember(TrainingTagId.StudentId)]
        public string StudentId { get; set; }

        /// <summary>
        /// Gets or sets the speaking state.
        /// <para>SpeakingState is an <see cref="SpeakingState"/> that is the speaking state of the student.</para>
        /// </summary>
        [MessageMember(TrainingTagId.StudentState)]
        public SpeakingState SpeakingState { get; set; }

        #endregion

        #region Static Methods

        /// <summary>
        /// According to the base message instance to create the current message object.
        /// </summary>
        /// <param name="message">The base message instance.</param>
        /// <returns>The instance of <see cref="StudnetSpeakingStateMessage"/>.</returns>
        public static StudnetSpeakingStateMessage Convert(IMessage message)
        {
            return ConvertToMessage<StudnetSpeakingStateMessage>(message);
        }

        #endregion
    }

    #endregion
}
