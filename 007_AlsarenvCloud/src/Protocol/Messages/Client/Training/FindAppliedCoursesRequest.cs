/*
 * Paged query by teacher id, derived from DictionaryMessage. PageIndex and PageSize choose which
 * slice of results to return, each sent under its own TrainingTagId key.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Training
{
	/// <summary>
	/// 查询已发布课程请求
	/// </summary>
	[MessageClass(TrainingTagId.FindAppliedCoursesRequest)]
	class FindAppliedCoursesRequest : DictionaryMessage
	{
		/// <summary>
		/// 教师Id
		/// </summary>
		[MessageMember(TrainingTagId.TeacherId)]
		public string TeacherId { set; get; }

		/// <summary>
		/// 要拿第几页
		/// </summary>
		[MessageMember(TrainingTagId.PageIndex)]
		public int PageIndex { set; get; }

		/// <summary>
		/// 每页的数量
		/// </summary>
		[MessageMember(TrainingTagId.PageSize)]
		public int PageSize { set; get; }

		/// <summary>
		/// Converts a received Message into this query through ConvertToMessage.
		/// </summary>
		public static FindAppliedCoursesRequest Convert(Message message)
		{
			return ConvertToMessage<FindAppliedCoursesRequest>(message);
		}
	}
}
