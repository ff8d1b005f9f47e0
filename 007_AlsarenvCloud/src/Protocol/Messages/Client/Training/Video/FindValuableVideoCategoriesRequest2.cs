using Alsaren.IUS.Common.Transfer;

#if MobileApp
using IMessage = Alsaren.IUS.Common.Transfer.Message;
#endif

namespace Alsaren.vCloud.Protocol.Messages.Client.Training.Video
{
    #region class FindValuableVideoCategoriesRequest2 : DictionaryMessage

    /// <summary>
    /// Represents the request to find the valuable video categories.
    /// </summary>
    [MessageClass(VideoTagId.FindValuableVideoCategoriesRequest2)]
    internal class FindValuableVideoCategoriesRequest2 : DictionaryMessage
    {
        #region Properties

        /// <summary>
        /// Gets or sets the user id.
        /// </summary>
        [MessageMember(VideoTagId.UserId)]
        public string UserId { get; set; }

        #endregion

        #region Static Methods

        /// <summary>
        /// According to the base message instance to create the current message object.
        /// </summary>
        /// <param name="message">The base message instance.</param>
        /// <returns>The instance of <see cref="FindValuableVideoCategoriesRequest2"/>.</returns>
        public static FindValuableVideoCategoriesRequest2 Convert(IMessage message)
        {
            return ConvertToMessage<FindValuableVideoCategoriesRequest2>(message);
        }

        #endregion
    }

    #endregion
}
