/*
 * Client request naming the course to leave and a teacher id, each bound to its TrainingTagId key.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Training
{
	[MessageClass(TrainingTagId.LeaveClassRequest)]
	class LeaveClassRequest:ClientRequestMessage
	{
		/// <summary>
		/// 课程Id
		/// </summary>
		[MessageMember(TrainingTagId.CourseId)]
		public string CourseId { set; get; }

		/// <summary>
		/// 教师Id
		/// </summary>
		[MessageMember(TrainingTagId.TeacherId)]
		public string TeacherId { set; get; }


		/// <summary>
		/// Builds the request from a raw Message through ConvertToMessage.
		/// </summary>
		public static LeaveClassRequest Convert(Message message)
		{
			return ConvertToMessage<LeaveClassRequest>(message);
		}
	}
}
