/*
 * Extends CourseChannelMessage with a ChannelDescription, so it inherits the Channels list and the
 * cached MainChannel and DeputyChannel lookups.
 */
using System;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Training
{
	/// <summary>
	/// 获取通道数据之后的响应
	/// </summary>
	[MessageClass(TrainingTagId.FindCourseChannelsResult)]
	class FindCourseChannelsResult : CourseChannelMessage
	{
		/// <summary>
		/// 直播模式
		/// </summary>
		[MessageMember(TrainingTagId.ChannelDescription)]
		public ChannelDescription CourseLiveMode { set; get; }

		/// <summary>
		/// Converts through ConvertToMessage; the inherited channel caches fill on first read.
		/// </summary>
		public static FindCourseChannelsResult Convert(Message message)
		{
			return ConvertToMessage<FindCourseChannelsResult>(message);
		}
	}
}
