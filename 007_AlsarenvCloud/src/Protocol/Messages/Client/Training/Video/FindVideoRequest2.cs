using Alsaren.IUS.Common.Transfer;

#if MobileApp
using IMessage = Alsaren.IUS.Common.Transfer.Message;
#endif

namespace Alsaren.vCloud.Protocol.Messages.Client.Training.Video
{
    #region class FindVideoRequest2 : ClientRequestMessage

    /// <summary>
    /// Represents the request to find the specified video.
    /// </summary>
    [MessageClass(VideoTagId.FindVideoRequest2)]
    public class FindVideoRequest2 : ClientRequestMessage
    {
        #region Properties

        /// <summary>
        /// Gets or sets the identity of the video.
        /// </summary>
        [MessageMember(VideoTagId.Id)]
        public string Id { get; set; }

        #endregion

        #region Static Methods

        /// <summary>
        /// According to the base message instance to create the current message object.
        /// </summary>
        /// <param name="message">The base message instance.</param>
        /// <returns>The instance of <see cref="FindVideoRequest2"/>.</returns>
        public static FindVideoRequest2 Convert(IMessage message)
        {
            return ConvertToMessage<FindVideoRequest2>(message);
        }

        #endregion
    }

    #endregion
}
