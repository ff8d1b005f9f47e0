using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

#if MobileApp
using IMessage = Alsaren.IUS.Common.Transfer.Message;
#endif

namespace Alsaren.vCloud.Protocol.Messages.Client.Training
{
    #region class StartCourseRequest : ClientRequestMessage

    /// <summary>
    /// Represents the request to start a course.
    /// </summary>
    [MessageClass(TrainingTagId.StartCourseRequest)]
    internal class StartCourseRequest : ClientRequestMessage
    {
        #region Properties

        /// <summary>
        /// Gets or sets the course id.
        /// </summary>
        [MessageMember(TrainingTagId.CourseId)]
        public string CourseId { get; set; }

        /// <summary>
        /// Gets or sets teacher id.
        /// </summary>
        [MessageMember(TrainingTagId.TeacherId)]
        public string TeacherId { get; set; }

        /// <summary>
        /// Gets or sets the course live mode.
        /// </summary>
        [MessageMember(TrainingTagId.ChannelDescription)]
        public ChannelDescription CourseLiveMode { get; set; }

        #endregion

        #region Static Methods

        /// <summary>
        /// According to the base message instance to create the current message object.
        /// </summary>
        /// <param name="message">The base message instance.</param>
        /// <returns>The instance of <see cref="StartCourseRequest"/>.</returns>
        public static StartCourseRequest Convert(IMessage message)
        {
            return ConvertToMessage<StartCourseRequest>(message);
        }

        #endregion
    }

    #endregion
}
