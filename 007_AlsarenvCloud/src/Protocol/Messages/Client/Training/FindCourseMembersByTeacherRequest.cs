/*
 * Paged, keyword-filtered member query for one course, sent as a ClientRequestMessage. PageIndex,
 * PageSize and KeyWord each travel under their own TrainingTagId key.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Training
{
	[MessageClass(TrainingTagId.FindCourseMembersByTeacherRequest)]
	class FindCourseMembersByTeacherRequest :ClientRequestMessage
	{
		/// <summary>
		///课程Id
		/// </summary>
		[MessageMember(TrainingTagId.CourseId)]
		public string CourseId { set; get; }
		[MessageMember(TrainingTagId.PageIndex)]
		public int PageIndex { get; set; }

		[MessageMember(TrainingTagId.PageSize)]
		public int PageSize { get; set; }
		[MessageMember(TrainingTagId.KeyWord)]
		public string KeyWord { set; get; }

		/// <summary>
		/// Builds the request from a raw Message through ConvertToMessage.
		/// </summary>
		public static FindCourseMembersByTeacherRequest Convert(Message message)
		{
			return ConvertToMessage<FindCourseMembersByTeacherRequest>(message);
		}
	}
}
