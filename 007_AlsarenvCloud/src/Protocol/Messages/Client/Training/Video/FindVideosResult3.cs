using Alsaren.IUS.Common.Transfer;
using System.Collections.Generic;

#if MobileApp
using IMessage = Alsaren.IUS.Common.Transfer.Message;
#endif

namespace Alsaren.vCloud.Protocol.Messages.Client.Training.Video
{
    #region class FindVideosResult3 : DictionaryMessage

    /// <summary>
    /// Represents the result with the "FindVideos" request.
    /// </summary>
    [MessageClass(VideoTagId.FindVideosResult3)]
    public class FindVideosResult3 : DictionaryMessage
    {
        /// <summary>
        /// Gets or sets the collector of the id and information of the video.
        /// </summary>
        [MessageListMember(VideoTagId.UploadVideoMessages, VideoTagId.UploadVideoMessage)]
        public IReadOnlyList<UploadVideoMessage3> VideoMessages { get; set; }

        #region Static Methods

        /// <summary>
        /// According to the base message instance to create the current message object.
        /// </summary>
        /// <param name="message">The base message instance.</param>
        /// <returns>The instance of <see cref="FindVideosResult3"/>.</returns>
        public static FindVideosResult3 Convert(IMessage message)
        {
            return ConvertToMessage<FindVideosResult3>(message);
        }

        #endregion
    }

    #endregion
}
