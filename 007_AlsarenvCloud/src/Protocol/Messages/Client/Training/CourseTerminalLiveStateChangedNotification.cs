/*
 * Notification with the same five fields and tag keys as ChangeTerminalLiveActiveRequest: course
 * id, live data source type, terminal id, an active flag and a switch-terminal flag.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Training
{
	/// <summary>
	/// 课程通道直播状态发生改变时收到的通知
	/// </summary>
	[MessageClass(TrainingTagId.CourseTerminalLiveStateChangedNotification)]
	class CourseTerminalLiveStateChangedNotification : DictionaryMessage
	{
		/// <summary>
		/// 课程ID
		/// </summary>
		[MessageMember(TrainingTagId.CourseId)]
		public string CourseId { set; get; }

		[MessageMember(TrainingTagId.LiveDataSourceType)]
		public LiveDataSourceType LiveDataSourceType { set; get; }
		/// <summary>
		/// 教师平板资料
		/// </summary>
		[MessageMember(TrainingTagId.TerminalId)]
		public string TerminalId { set; get; }

		/// <summary>
		/// 教师终端开关状态
		/// </summary>
		[MessageMember(TrainingTagId.IsActive)]
		public bool IsActive { set; get; }

		/// <summary>
		/// Tagged IsSwitchTerminal and kept apart from IsActive, so the two flags are read
		/// independently.
		/// </summary>
		[MessageMember(TrainingTagId.IsSwitchTerminal)]
		public bool IsSwitchTerminal { get; set; }
		/// <summary>
		/// Converts through ConvertToMessage.
		/// </summary>
		public static CourseTerminalLiveStateChangedNotification Convert(Message message)
		{
			return ConvertToMessage<CourseTerminalLiveStateChangedNotification>(message);
		}
	}
}
