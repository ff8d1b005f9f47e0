using Alsaren.IUS.Common.Transfer;

#if MobileApp
using IMessage = Alsaren.IUS.Common.Transfer.Message;
#endif

namespace Alsaren.vCloud.Protocol.Messages.Client.Training
{
    #region class SignUpCourseRequest : ClientRequestMessage

    /// <summary>
    /// Represents the request to sign up the course.
    /// </summary>
    [MessageClass(TrainingTagId.SignUpCourseRequest)]
    internal class SignUpCourseRequest : ClientRequestMessage
    {
        #region Properties

        /// <summary>
        /// Gets or sets the id of the course.
        /// </summary>
        [MessageMember(TrainingTagId.CourseId)]
        public string CourseId { get; set; }

        /// <summary>
        /// Gets or sets the id of the student.
        /// </summary>
        [MessageMember(TrainingTagId.StudentId)]
        public string StudentId { get; set; }

        #endregion

        #region Static Methods

        /// <summary>
        /// According to the base message instance to create the current message object.
        /// </summary>
        /// <param name="message">The base message instance.</param>
        /// <returns>The instance of <see cref="SignUpCourseRequest"/>.</returns>
        public static SignUpCourseRequest Convert(IMessage message)
        {
            return ConvertToMessage<SignUpCourseRequest>(message);
        }

        #endregion
    }

    #endregion
}
