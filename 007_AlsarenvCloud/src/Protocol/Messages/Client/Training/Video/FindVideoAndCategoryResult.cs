using Alsaren.IUS.Common.Transfer;
using System.Collections.Generic;
using Alsaren.vCloud.Protocol.Infrastructures;

#if MobileApp
using IMessage = Alsaren.IUS.Common.Transfer.Message;
#endif

namespace Alsaren.vCloud.Protocol.Messages.Client.Training.Video
{
    #region class FindVideoAndCategoryResult : DictionaryMessage

    /// <summary>
    /// Represents the result with the "FindVideoAndCategory" request.
    /// </summary>
    [MessageClass(VideoTagId.FindVideoAndCategoryResult)]
    public class FindVideoAndCategoryResult : DictionaryMessage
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
        /// Gets or sets the token of the video poster.
        /// </summary>
        [MessageMember(VideoTagId.VideoPoster)]
        public string PosterToken { get; set; }

        /// <summary>
        /// Gets or sets the description of the video.
        /// </summary>
        [MessageMember(VideoTagId.Description)]
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the video permissions.
        /// </summary>
        [MessageMember(VideoTagId.VideoPermissions)]
        public VideoPermissions Permissions { get; set; }

        /// <summary>
        /// Gets or sets the user information related to the video.
        /// </summary>
        [MessageListMember(VideoTagId.UploadVideoUserInfoMessages, VideoTagId.UploadVideoUserInfoMessage)]
        public IReadOnlyList<UploadVideoUserInfoMessage> UserInfos { get; set; }

        /// <summary>
        /// Gets or sets the a collection of the <see cref="RecordedCourse"/> information.
        /// </summary>
        [MessageListMember(VideoTagId.UploadVideoLinkCourseMessages, VideoTagId.UploadVideoLinkCourseInfoMessage)]
        public IReadOnlyList<UploadVideoLinkCourseInfoMessage> Courses { get; set; }

        /// <summary>
        /// Gets or sets the video category identity.
        /// </summary>
        [MessageListMember(VideoTagId.VideoCategories, VideoTagId.Id)]
        public List<string> VideoCategoryIds { get; set; }

        #endregion

        #region Static Methods

        /// <summary>
        /// According to the base message instance to create the current message object.
        /// </summary>
        /// <param name="message">The base message instance.</param>
        /// <returns>The instance of <see cref="FindVideoAndCategoryResult"/>.</returns>
        public static FindVideoAndCategoryResult Convert(IMessage message)
        {
            return ConvertToMessage<FindVideoAndCategoryResult>(message);
        }

        #endregion
    }

    #endregion
}
