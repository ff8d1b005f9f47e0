using Alsaren.IUS.Common.Transfer;
using System.Collections.Generic;

#if MobileApp
using IMessage = Alsaren.IUS.Common.Transfer.Message;
#endif

namespace Alsaren.vCloud.Protocol.Messages.Client.Training.Video
{
    #region class FindVideoBrowsedUsersResult : DictionaryMessage

    /// <summary>
    /// Represents the response to the request to find the user browsed this video.
    /// </summary>
    [MessageClass(VideoTagId.FindVideoBrowsedUsersResult)]
    public class FindVideoBrowsedUsersResult : DictionaryMessage
    {
        #region Properties

        /// <summary>
        /// Gets or sets the browsed user messages.
        /// </summary>
        [MessageListMember(VideoTagId.Users, VideoTagId.BrowsedUserMessage)]
        public IReadOnlyList<BrowsedUserMessage> UserMessages { get; set; }

        #endregion

        #region Static Methods

        /// <summary>
        /// According to the base message instance to create the current message object.
        /// </summary>
        /// <param name="message">The base message instance.</param>
        /// <returns>The instance of <see cref="FindVideoBrowsedUsersResult"/>.</returns>
        public static FindVideoBrowsedUsersResult Convert(IMessage message)
        {
            return ConvertToMessage<FindVideoBrowsedUsersResult>(message);
        }

        #endregion
    }

    #endregion
}
