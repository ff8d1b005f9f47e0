using Alsaren.IUS.Common.Transfer;

#if MobileApp
using IMessage = Alsaren.IUS.Common.Transfer.Message;
#endif

namespace Alsaren.vCloud.Protocol.Messages.Client.Training
{
    #region class StudentEnterNotification : DictionaryMessage

    /// <summary>
    /// Represents the student enter notification.
    /// </summary>
    [MessageClass(TrainingTagId.StudentEnterNotification)]
    internal class StudentEnterNotification : DictionaryMessage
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

        /// <summary>
        /// Gets or sets the name of the student.
        /// <para>StudentName is an <see cref="string"/> that is the name of the student.</para>
        /// </summary>
        [MessageMember(TrainingTagId.StudentName)]
        public string StudentName { get; set; }

        #endregion

        #region Static Methods

        /// <summary>
        /// According to the base message instance to create the current message object.
        /// </summary>
        /// <param name="message">The base message instance.</param>
        /// <returns>The instance of <see cref="StudentEnterNotification"/>.</returns>
        public static StudentEnterNotification Convert(IMessage message)
        {
            return ConvertToMessage<StudentEnterNotification>(message);
        }

        #endregion
    }

    #endregion
}
