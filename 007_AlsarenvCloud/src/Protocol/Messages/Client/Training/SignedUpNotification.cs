using Alsaren.IUS.Common.Transfer;

#if MobileApp
using IMessage = Alsaren.IUS.Common.Transfer.Message;
#endif

namespace Alsaren.vCloud.Protocol.Messages.Client.Training
{
    #region class SignedUpNotification : DictionaryMessage

    /// <summary>
    /// Represents the signed up notification.
    /// </summary>
    [MessageClass(TrainingTagId.SignedUpNotification)]
    internal class SignedUpNotification : DictionaryMessage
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
        /// Gets or sets a value indicating whether the current student signed up a lesson.
        /// </summary>
        [MessageMember(TrainingTagId.IsSignedUp)]
        public bool IsSignedUp { get; set; }

        #endregion

        #region Static Methods

        /// <summary>
        /// According to the base message instance to create the current message object.
        /// </summary>
        /// <param name="message">The base message instance.</param>
        /// <returns>The instance of <see cref="SignedUpNotification"/>.</returns>
        public static SignedUpNotification Convert(IMessage message)
        {
            return ConvertToMessage<SignedUpNotification>(message);
        }

        #endregion
    }

    #endregion
}
