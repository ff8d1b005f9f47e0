using Alsaren.IUS.Common.Transfer;

#if MobileApp
using IMessage = Alsaren.IUS.Common.Transfer.Message;
#endif

namespace Alsaren.vCloud.Protocol.Messages.Client.Training
{
    #region class StartCourseResult : DictionaryMessage

    /// <summary>
    /// Represents the result of the "StartCourse" request.
    /// </summary>
    [MessageClass(TrainingTagId.StartCourseResult)]
    internal class StartCourseResult : DictionaryMessage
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
        /// <returns>The instance of <see cref="StartCourseResult"/>.</returns>
        public static StartCourseResult Convert(IMessage message)
        {
            return ConvertToMessage<StartCourseResult>(message);
        }

        #endregion
    }

    #endregion
}
