/*
 * Notification carrying a course id plus separate on/off states for the screen, camera and
 * terminal live streams, and whether the teacher is offline. Each value travels under its own
 * TrainingTagId key, so the receiver reads every flag on its own rather than as one combined
 * state.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Training
{
	/// <summary>
	/// 课程通道直播状态发生改变时收到的通知(主通道是教师机会用到)
	/// </summary>
	[MessageClass(TrainingTagId.CourseChannelLiveStateChangedNotification)]
	class CourseChannelLiveStateChangedNotification : DictionaryMessage
	{
		/// <summary>
		/// 课程ID
		/// </summary>
		[MessageMember(TrainingTagId.CourseId)]
		public string CourseId { set; get; }

		/// <summary>
		/// 桌面直播开关状态
		/// </summary>
		[MessageMember(TrainingTagId.ScreenActive)]
		public bool ScreenActive { set; get; }

		/// <summary>
		/// 摄像头直播开关状态
		/// </summary>
		[MessageMember(TrainingTagId.CameraActive)]
		public bool CameraActive { set; get; }

		/// <summary>
		///终端直播开关状态
		/// </summary>
		[MessageMember(TrainingTagId.TerminalActive)]
		public bool TerminalActive { set; get; }


		/// <summary>
		/// 老师是否离线
		/// </summary>
		[MessageMember(TrainingTagId.IsTeacherOffline)]
		public bool IsTeacherOffline { get; set; }

		/// <summary>
		/// Converts a received Message into this notification through ConvertToMessage.
		/// </summary>
		public static CourseChannelLiveStateChangedNotification Convert(Message message)
		{
			return ConvertToMessage<CourseChannelLiveStateChangedNotification>(message);
		}
	}
}
