using Alsaren.IUS.Common.Transfer;

#if MobileApp
using IMessage = Alsaren.IUS.Common.Transfer.Message;
#endif

namespace Alsaren.vCloud.Protocol.Messages.Client.Training.Video
{
    #region class FindVideoBrowsedUsersRequest : ClientRequestMessage

    /// <summary>
    /// Represents the request to find the user browsed this video.
    /// </summary>
    [MessageClass(VideoTagId.FindVideoBrowsedUsersRequest)]
    public class FindVideoBrowsedUsersRequest : ClientRequestMessage
    {
        #region Properties

        /// <summary>
        /// Gets or sets the identity of the video.
        /// </summary>
        [MessageMember(VideoTagId.Id)]
        public string Id { get; set; }

        /// <summary>
        /// Gets or sets the keyword which will be used to search.
        /// </summary>
        [MessageMember(VideoTagId.Keyword)]
        public string Keyword { get; set; }

        /// <summary>
        /// Gets or sets the zero-based index.
        /// </summary>
        [MessageMember(VideoTagId.PageIndex)]
        public int PageIndex { get; set; }

        /// <summary>
        /// Gets or sets the number of video per page.
        /// </summary>
        [MessageMember(VideoTagId.PageSize)]
        public int PageSize { get; set; }

        #endregion

        #region Static Methods

        /// <summary>
        /// According to the base message instance to create the current message object.
        /// </summary>
        /// <param name="message">The base message instance.</param>
        /// <returns>The instance of <see cref="FindVideoBrowsedUsersRequest"/>.</returns>
        public static FindVideoBrowsedUsersRequest Convert(IMessage message)
        {
            return ConvertToMessage<FindVideoBrowsedUsersRequest>(message);
        }

        #endregion
    }

    #endregion
}
