/*
 * Paged query by student id, with PageIndex and PageSize under their TrainingTagId keys. It shares
 * its field set with FindSignedUpCoursesRequest and differs only in the class tag.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Training
{
	[MessageClass(TrainingTagId.FindNotStartedCoursesRequest)]
	class FindNotStartedCoursesRequest:DictionaryMessage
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
		/// Delegates to ConvertToMessage for this type.
		/// </summary>
		public static FindNotStartedCoursesRequest Convert(Message message)
		{
			return ConvertToMessage<FindNotStartedCoursesRequest>(message);
		}
	}
}
