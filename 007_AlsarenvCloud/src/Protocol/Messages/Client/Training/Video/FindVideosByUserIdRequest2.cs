using Alsaren.IUS.Common.Transfer;

#if MobileApp
using IMessage = Alsaren.IUS.Common.Transfer.Message;
#endif

namespace Alsaren.vCloud.Protocol.Messages.Client.Training.Video
{
    #region class FindVideosByUserIdRequest2 : ClientRequestMessage

    /// <summary>
    /// Represents the request to find videos.
    /// </summary>
    [MessageClass(VideoTagId.FindVideosByUserIdRequest2)]
    internal class FindVideosByUserIdRequest2 : ClientRequestMessage
    {
        #region Properties
        /// <summary>
        /// Gets or sets the id of the user.
        /// </summary>
        [MessageMember(VideoTagId.UserId)]
        public string UserId { get; set; }

        /// <summary>
        /// Gets or sets the id of the video category.
        /// </summary>
        [MessageMember(VideoTagId.CategoryId)]
        public string CategoryId { get; set; }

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
        /// <returns>The instance of <see cref="FindVideosByUserIdRequest2"/>.</returns>
        public static FindVideosByUserIdRequest2 Convert(IMessage message)
        {
            return ConvertToMessage<FindVideosByUserIdRequest2>(message);
        }

        #endregion
    }

    #endregion
}
