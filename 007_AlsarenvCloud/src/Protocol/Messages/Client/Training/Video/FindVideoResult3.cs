using Alsaren.IUS.Common.Transfer;
using System.Collections.Generic;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Infrastructures.OrderForms;

#if MobileApp
using IMessage = Alsaren.IUS.Common.Transfer.Message;
#endif

namespace Alsaren.vCloud.Protocol.Messages.Client.Training.Video
{
    #region class FindVideoResult3 : DictionaryMessage
    /// <summary>
    /// FindVideoResult3 : Represents the result with the "FindVideo" request.
    /// </summary>
    [MessageClass(VideoTagId.FindVideoResult3)]
    public class FindVideoResult3 : DictionaryMessage
    {
        #region Properties

        /// <summary>
        /// Gets or sets the identity of the video.
        /// </summary>
        [MessageMember(VideoTagId.Id)]
        public string Id { get; set; }

        /// <summary>
        /// Gets or sets the title of the video.
        /// </summary>
        [MessageMember(VideoTagId.Title)]
        public string Title { get; set; }

        /// <summary>
        /// Gets or sets the description of the video.
        /// </summary>
        [MessageMember(VideoTagId.Description)]
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the token of the video poster.
        /// </summary>
        [MessageMember(VideoTagId.VideoPoster)]
        public string PosterToken { get; set; }

        /// <summary>
        /// Gets or sets the video permissions.
        /// </summary>
        [MessageMember(VideoTagId.VideoPermissions)]
        public VideoPermissions Permissions { get; set; }

        /// <summary>
        /// Gets or sets the video link items with customer
        /// </summary>
        [MessageListMember(VideoTagId.UploadVideoLinkItemInfoMessages, VideoTagId.UploadVideoLinkItemInfoMessage)]
        public IReadOnlyList<UploadVideoLinkItemInfoMessage> VideoLinkItems { get; set; }

        /// <summary>
        /// Gets or sets the video category.
        /// </summary>
        [MessageListMember(VideoTagId.VideoCategories, VideoTagId.VideoCategoryMessage2)]
        public IReadOnlyList<VideoCategoryMessage2> VideoCategories { get; set; }

        /// <summary>
        /// Gets or sets the <see cref="CurrencyType"/>.
        /// </summary>
        [MessageMember(VideoTagId.CurrencyType)]
        public CurrencyType CurrencyType { get; set; }

        /// <summary>
        /// Gets or sets the value of video price.
        /// </summary>
        [MessageMember(VideoTagId.Price)]
        public float Price { get; set; }

        #endregion

        #region Static Methods

        /// <summary>
        /// According to the base message instance to create the current message object.
        /// </summary>
        /// <param name="message">The base message instance.</param>
        /// <returns>The instance of <see cref="FindVideoResult3"/>.</returns>
        public static FindVideoResult3 Convert(IMessage message)
        {
            return ConvertToMessage<FindVideoResult3>(message);
        }

        #endregion
    }

    #endregion
}
