using Alsaren.IUS.Common.Transfer;

#if MobileApp
using IMessage = Alsaren.IUS.Common.Transfer.Message;
#endif

namespace Alsaren.vCloud.Protocol.Messages.Client.Training
{
    #region class StartCourseInAdvanceRequest : ClientRequestMessage

    /// <summary>
    /// Represents the request to start a course in advance.
    /// </summary>
    [MessageClass(TrainingTagId.StartCourseInAdvanceRequest)]
    internal class StartCourseInAdvanceRequest : ClientRequestMessage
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
        /// <returns>The instance of <see cref="StartCourseInAdvanceRequest"/>.</returns>
        public static StartCourseInAdvanceRequest Convert(IMessage message)
        {
            return ConvertToMessage<StartCourseInAdvanceRequest>(message);
        }

        #endregion
    }
    #endregion
}
