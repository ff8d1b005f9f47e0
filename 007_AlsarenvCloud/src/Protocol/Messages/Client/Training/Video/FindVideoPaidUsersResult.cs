using Alsaren.IUS.Common.Transfer;
using System.Collections.Generic;

#if MobileApp
using IMessage = Alsaren.IUS.Common.Transfer.Message;
#endif

namespace Alsaren.vCloud.Protocol.Messages.Client.Training.Video
{
    #region class FindVideoPaidUsersResult : DictionaryMessage

    /// <summary>
    /// Represents the response to the request to find the paid user for the purchased video.
    /// </summary>
    [MessageClass(VideoTagId.FindVideoPaidUsersResult)]
    public class FindVideoPaidUsersResult : DictionaryMessage
    {
        #region Properties

        /// <summary>
        /// Gets or sets the purchased user messages.
        /// </summary>
        [MessageListMember(VideoTagId.Users, VideoTagId.PaidUserMessage)]
        public IReadOnlyList<PaidUserMessage> UserMessages { get; set; }

        #endregion

        #region Static Methods

        /// <summary>
        /// According to the base message instance to create the current message object.
        /// </summary>
        /// <param name="message">The base message instance.</param>
        /// <returns>The instance of <see cref="FindVideoPaidUsersResult"/>.</returns>
        public static FindVideoPaidUsersResult Convert(IMessage message)
        {
            return ConvertToMessage<FindVideoPaidUsersResult>(message);
        }

        #endregion
    }

    #endregion
}
