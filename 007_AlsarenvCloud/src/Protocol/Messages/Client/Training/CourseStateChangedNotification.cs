/*
 * Pairs a course id with a CourseState value, each under its TrainingTagId key. Convert builds it
 * from a received Message through ConvertToMessage.
 */
using System;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Protocol.Messages.Client.Training
{
	/// <summary>
	/// 课程状态改变后收到的信息
	/// </summary>
	[MessageClass(TrainingTagId.CourseStateChangedNotification)]
	class CourseStateChangedNotification : DictionaryMessage
	{
		/// <summary>
		/// 课程Id
		/// </summary>
		[MessageMember(TrainingTagId.CourseId)]
		public string CourseId { set; get; }

		/// <summary>
		/// 课程状态
		/// </summary>
		[MessageMember(TrainingTagId.State)]
		public CourseState State { set; get; }

		/// <summary>
		/// The result is whatever ConvertToMessage returns for this type.
		/// </summary>
		public static CourseStateChangedNotification Convert(Message message)
		{
			return ConvertToMessage<CourseStateChangedNotification>(message);
		}
	}
}
