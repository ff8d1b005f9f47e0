/*
 * Carries a course id, the deputy channel as a nested ChannelMessage, and a ChannelDescription.
 * Unlike CourseChannelMessage, the deputy channel arrives directly rather than being picked from a
 * list.
 */
using System;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Protocol.Messages.Client.Training
{
	/// <summary>
	/// 教师端切换了设备，学生端收到的通知消息
	/// </summary>
	[MessageClass(TrainingTagId.CourseTerminalChangeNotification)]
	class CourseTerminalChangeNotification : DictionaryMessage
	{
		/// <summary>
		/// 课程Id
		/// </summary>
		[MessageMember(TrainingTagId.CourseId)]
		public string CourseId { set; get; }

		/// <summary>
		/// 副通道数据
		/// </summary>
		[MessageMember(TrainingTagId.ChannelMessage)]
		public ChannelMessage DeputyChannel { set; get; }

		/// <summary>
		/// 展示内容
		/// </summary>
		[MessageMember(TrainingTagId.ChannelDescription)]
		public ChannelDescription CourseLiveMode { set; get; }

		/// <summary>
		/// Builds the typed notification from a raw Message through the inherited ConvertToMessage.
		/// </summary>
		public static CourseTerminalChangeNotification Convert(Message message)
		{
			return ConvertToMessage<CourseTerminalChangeNotification>(message);
		}
	}
}
