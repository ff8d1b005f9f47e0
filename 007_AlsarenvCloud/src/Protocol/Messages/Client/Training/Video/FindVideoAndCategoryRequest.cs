using Alsaren.IUS.Common.Transfer;

#if MobileApp
using IMessage = Alsaren.IUS.Common.Transfer.Message;
#endif

namespace Alsaren.vCloud.Protocol.Messages.Client.Training.Video
{
    #region class FindVideoAndCategoryRequest : ClientRequestMessage

    /// <summary>
    /// Represents the request to find the specified video.
    /// </summary>
    [MessageClass(VideoTagId.FindVideoAndCategoryRequest)]
    public class FindVideoAndCategoryRequest : ClientRequestMessage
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
        /// <returns>The instance of <see cref="FindVideoAndCategoryRequest"/>.</returns>
        public static FindVideoAndCategoryRequest Convert(IMessage message)
        {
            return ConvertToMessage<FindVideoAndCategoryRequest>(message);
        }

        #endregion
    }

    #endregion
}
