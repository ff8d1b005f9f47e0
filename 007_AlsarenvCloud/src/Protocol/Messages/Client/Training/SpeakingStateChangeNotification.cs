using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

#if MobileApp
using IMessage = Alsaren.IUS.Common.Transfer.Message;
#endif

namespace Alsaren.vCloud.Protocol.Messages.Client.Training
{
    #region class SpeakingStateChangeNotification : DictionaryMessage

    /// <summary>
    /// Represents the student speaking state change notification.
    /// </summary>
    [MessageClass(TrainingTagId.SpeakingStateChangeNotification)]
    internal class SpeakingStateChangeNotification : DictionaryMessage
    {
        #region Properties

        /// <summary>
        /// Gets or sets the course id.
        /// </summary>
        [MessageMember(TrainingTagId.CourseId)]
        public string CourseId { get; set; }

        /// <summary>
        /// Gets or sets the student id.
        /// </summary>
        [MessageMember(TrainingTagId.StudentId)]
        public string StudentId { get; set; }

        /// <summary>
        /// Gets or sets the speaking state.
        /// </summary>
        [MessageMember(TrainingTagId.StudentState)]
        public SpeakingState SpeakingState { get; set; }

        #endregion

        #region Static Methods

        /// <summary>
        /// According to the base message instance to create the current message object.
        /// </summary>
        /// <param name="message">The base message instance.</param>
        /// <returns>The instance of <see cref="SpeakingStateChangeNotification"/>.</returns>
        public static SpeakingStateChangeNotification Convert(IMessage message)
        {
            return ConvertToMessage<SpeakingStateChangeNotification>(message);
        }

        #endregion
    }

    #endregion
}
