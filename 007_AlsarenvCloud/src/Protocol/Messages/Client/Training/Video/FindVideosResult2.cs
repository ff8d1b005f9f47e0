/*
 * Reply registered under the FindVideosResult2 tag that carries only a list of UploadVideoMessage2
 * entries.
 */
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Training.Video
{
	[MessageClass(VideoTagId.FindVideosResult2)]
	public class FindVideosResult2 : DictionaryMessage
    {
        /// <summary>
        /// Elements sit under the UploadVideoMessages container tag and are each tagged
        /// UploadVideoMessage, though their type is UploadVideoMessage2.
        /// </summary>
        [MessageListMember(VideoTagId.UploadVideoMessages, VideoTagId.UploadVideoMessage)]
        public IReadOnlyList<UploadVideoMessage2> VideoMessages { get; set; } 

        public static new FindVideosResult2 Convert(Message message)
		{
            return ConvertToMessage<FindVideosResult2>(message);
		}
	}
}
