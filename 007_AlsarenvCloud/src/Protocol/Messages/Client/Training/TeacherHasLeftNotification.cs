using Alsaren.IUS.Common.Transfer;

#if MobileApp
using IMessage = Alsaren.IUS.Common.Transfer.Message;
#endif

namespace Alsaren.vCloud.Protocol.Messages.Client.Training
{
    #region class TeacherHasLeftNotification : DictionaryMessage

    /// <summary>
    /// Represents the teacher has left notification.
    /// </summary>
    [MessageClass(TrainingTagId.TeacherHasLeftNotification)]
    public class TeacherHasLeftNotification : DictionaryMessage
    {
        #region Properties

        /// <summary>
        /// Gets or sets the course id.
        /// </summary>
        [MessageMember(TrainingTagId.CourseId)]
        public string CourseId { get; set; }

        #endregion

        #region Static Methods

        /// <summary>
        /// According to the base message instance to create the current message object.
        /// </summary>
        /// <param name="message">The base message instance.</param>
        /// <returns>The instance of <see cref="TeacherHasLeftNotification"/>.</returns>
        public static TeacherHasLeftNotification Convert(IMessage message)
        {
            return ConvertToMessage<TeacherHasLeftNotification>(message);
        }

        #endregion
    }

    #endregion
}
