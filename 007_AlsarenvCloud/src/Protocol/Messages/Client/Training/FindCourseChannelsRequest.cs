/*
 * Query keyed by course id plus a flag under the IsTeacher tag; it derives from DictionaryMessage
 * rather than ClientRequestMessage.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Training
{
	/// <summary>
	/// 获取通道数据的请求
	/// </summary>
	[MessageClass(TrainingTagId.FindCourseChannelsRequest)]
	class FindCourseChannelsRequest : DictionaryMessage
	{
		/// <summary>
		/// 课程Id
		/// </summary>
		[MessageMember(TrainingTagId.CourseId)]
		public string CourseId { set; get; }

		/// <summary>
		/// 标识是否老师媒体设备
		/// </summary>
		[MessageMember(TrainingTagId.IsTeacher)]
		public bool IsTeacher { set; get; }

		/// <summary>
		/// Delegates to ConvertToMessage to build this request from a raw Message.
		/// </summary>
		public static FindCourseChannelsRequest Convert(Message message)
		{
			return ConvertToMessage<FindCourseChannelsRequest>(message);
		}
	}
}
