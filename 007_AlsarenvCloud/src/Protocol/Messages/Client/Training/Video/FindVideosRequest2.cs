using Alsaren.IUS.Common.Transfer;

#if MobileApp
using IMessage = Alsaren.IUS.Common.Transfer.Message;
#endif

namespace Alsaren.vCloud.Protocol.Messages.Client.Training.Video
{
    #region class FindVideosRequest2 : ClientRequestMessage

    /// <summary>
    /// Represents the request to find videos.
    /// </summary>
    [MessageClass(VideoTagId.FindVideosRequest2)]
    public class FindVideosRequest2 : ClientRequestMessage
    {
        #region Properties

        /// <summary>
        /// Gets or sets the video filter message.
        /// </summary>
        [MessageMember(VideoTagId.VideoFilter)]
        public FindVideoFilterMessage VideoFilter { get; set; }

        #endregion

        #region Static Methods

        /// <summary>
        /// According to the base message instance to create the current message object.
        /// </summary>
        /// <param name="message">The base message instance.</param>
        /// <returns>The instance of <see cref="FindVideosRequest2"/>.</returns>
        public static FindVideosRequest2 Convert(IMessage message)
        {
            return ConvertToMessage<FindVideosRequest2>(message);
        }

        #endregion
    }

    #endregion
}
