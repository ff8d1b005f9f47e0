using Alsaren.IUS.Common.Transfer;
using System.Collections.Generic;

#if MobileApp
using IMessage = Alsaren.IUS.Common.Transfer.Message;
#endif

namespace Alsaren.vCloud.Protocol.Messages.Client.Training.Video
{
    #region class FindVideosByUserIdResult2 : DictionaryMessage

    /// <summary>
    /// Represents the result with the "FindVideosByUserIdRequest2" request.
    /// </summary>
    [MessageClass(VideoTagId.FindVideosByUserIdResult2)]
    public class FindVideosByUserIdResult2 : DictionaryMessage
    {
        #region Properties
        /// <summary>
        /// Gets or sets the id of the user.
        /// </summary>
        [MessageMember(VideoTagId.UserId)]
        public string UserId { get; set; }

        /// <summary>
        /// Gets or sets the collection of the video information.
        /// </summary>
        [MessageListMember(VideoTagId.UploadVideoMessages, VideoTagId.UploadVideoMessage2)]
        public IReadOnlyList<UploadVideoMessage2> VideoInfos { get; set; }

        #endregion

        #region Static Methods

        /// <summary>
        /// According to the base message instance to create the current message object.
        /// </summary>
        /// <param name="message">The base message instance.</param>
        /// <returns>The instance of <see cref="FindVideosByUserIdResult2"/>.</returns>
        public static FindVideosByUserIdResult2 Convert(IMessage message)
        {
            return ConvertToMessage<FindVideosByUserIdResult2>(message);
        }

        #endregion
    }

    #endregion
}
