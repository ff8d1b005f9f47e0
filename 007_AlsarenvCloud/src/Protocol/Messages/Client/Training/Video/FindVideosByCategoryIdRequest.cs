using Alsaren.IUS.Common.Transfer;

#if MobileApp
using IMessage = Alsaren.IUS.Common.Transfer.Message;
#endif

namespace Alsaren.vCloud.Protocol.Messages.Client.Training.Video
{
    #region class FindVideosByCategoryIdRequest : ClientRequestMessage

    /// <summary>
    /// Represents the request to find videos.
    /// </summary>
    [MessageClass(VideoTagId.FindVideosByCategoryIdRequest)]
    internal class FindVideosByCategoryIdRequest : ClientRequestMessage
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
        /// <returns>The instance of <see cref="FindVideosByCategoryIdRequest"/>.</returns>
        public static FindVideosByCategoryIdRequest Convert(IMessage message)
        {
            return ConvertToMessage<FindVideosByCategoryIdRequest>(message);
        }

        #endregion
    }

    #endregion
}
