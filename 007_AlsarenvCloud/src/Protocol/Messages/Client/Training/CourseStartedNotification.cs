/*
 * Carries a course id, one nested ChannelMessage under the ChannelMessage tag, and a
 * ChannelDescription value under the ChannelDescription tag. Convert builds it from a received
 * Message.
 */
using System;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Training
{
	/// <summary>
	/// 课程开始后收到的通知消息
	/// </summary>
	[MessageClass(TrainingTagId.CourseStartedNotification)]
	class CourseStartedNotification : DictionaryMessage
	{
		/// <summary>
		/// 课程ID
		/// </summary>
		[MessageMember(TrainingTagId.CourseId)]
		public string CourseId { set; get; }
		/// <summary>
		/// 直播模式
		/// </summary>
		[MessageMember(TrainingTagId.ChannelMessage)]
		public ChannelMessage Channel { set; get; }

		/// <summary>
		/// 展示内容
		/// </summary>
		[MessageMember(TrainingTagId.ChannelDescription)]
		public ChannelDescription CourseLiveMode { set; get; }

		/// <summary>
		/// Delegates to ConvertToMessage with this class as the target type.
		/// </summary>
		public static CourseStartedNotification Convert(Message message)
		{
			return ConvertToMessage<CourseStartedNotification>(message);
		}
	}
}
