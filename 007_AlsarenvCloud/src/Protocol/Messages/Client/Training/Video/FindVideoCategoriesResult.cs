using Alsaren.IUS.Common.Transfer;
using System.Collections.Generic;

#if MobileApp
using IMessage = Alsaren.IUS.Common.Transfer.Message;
#endif

namespace Alsaren.vCloud.Protocol.Messages.Client.Training.Video
{
    #region class FindVideoCategoriesResult : DictionaryMessage

    /// <summary>
    /// Represents the result with the "FindVideoCategories" request.
    /// </summary>
    [MessageClass(VideoTagId.FindVideoCategoriesResult)]
    internal class FindVideoCategoriesResult : DictionaryMessage
    {
        #region Properties

        /// <summary>
        /// Gets or sets the video category.
        /// </summary>
        [MessageListMember(VideoTagId.VideoCategories, VideoTagId.VideoCategoryMessage)]
        public IReadOnlyList<VideoCategoryMessage> VideoCategories { get; set; }

        #endregion

        #region Static Methods

        /// <summary>
        /// According to the base message instance to create the current message object.
        /// </summary>
        /// <param name="message">The base message instance.</param>
        /// <returns>The instance of <see cref="FindVideoCategoriesResult"/>.</returns>
        public static FindVideoCategoriesResult Convert(IMessage message)
        {
            return ConvertToMessage<FindVideoCategoriesResult>(message);
        }

        #endregion
    }

    #endregion
}
