/*
 * Same student id, page index and page size fields as FindNotStartedCoursesRequest; the
 * FindSignedUpCoursesRequest class tag alone tells the two apart.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Training
{
	[MessageClass(TrainingTagId.FindSignedUpCoursesRequest)]
	class FindSignedUpCoursesRequest : DictionaryMessage
	{
		/// <summary>
		/// 学员Id
		/// </summary>
		[MessageMember(TrainingTagId.StudentId)]
		public string StudentId { set; get; }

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
		/// Turns a received Message into this request through the inherited ConvertToMessage.
		/// </summary>
		public static FindSignedUpCoursesRequest Convert(Message message)
		{
			return ConvertToMessage<FindSignedUpCoursesRequest>(message);
		}
	}
}
