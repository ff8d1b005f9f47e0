using Alsaren.IUS.Common.Transfer;

#if MobileApp
using IMessage = Alsaren.IUS.Common.Transfer.Message;
#endif

namespace Alsaren.vCloud.Protocol.Messages.Client.Training
{
    #region class StudentLeaveNotification : DictionaryMessage

    /// <summary>
    /// Represents the student leave notification.
    /// </summary>
    [MessageClass(TrainingTagId.StudentLeaveNotification)]
    internal class StudentLeaveNotification : DictionaryMessage
    {
        #region Properties

        /// <summary>
        /// Gets or sets the course id.
        /// </summary>
        [MessageMember(TrainingTagId.CourseId)]
        public string CourseId { get; set; }

        /// <summary>
        /// Gets or sets the student id.
        /// <para>StudentId is an <see cref="string"/> that is the id of the student.</para>
        /// </summary>
        [MessageMember(TrainingTagId.StudentId)]
        public string StudentId { get; set; }           

        #endregion

        #region Static Methods

        /// <summary>
        /// According to the base message instance to create the current message object.
        /// </summary>
        /// <param name="message">The base message instance.</param>
        /// <returns>The instance of <see cref="StudentLeaveNotification"/>.</returns>
        public static StudentLeaveNotification Convert(IMessage message)
        {
            return ConvertToMessage<StudentLeaveNotification>(message);
        }

        #endregion
    }

    #endregion
}
