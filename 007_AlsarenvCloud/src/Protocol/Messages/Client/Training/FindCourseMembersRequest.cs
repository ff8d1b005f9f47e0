/*
 * Member query for one course that pages by a start index and a page size instead of a page
 * number, each under its TrainingTagId key.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Training
{
	[MessageClass(TrainingTagId.FindCourseMembersRequest)]
	class FindCourseMembersRequest :DictionaryMessage
	{
		[MessageMember(TrainingTagId.CourseId)]
		public string CourseId { set; get; }


		// Members the newer client reads.
		[MessageMember(TrainingTagId.StartIndex)]
		public int StartIndex { get; set; }

		[MessageMember(TrainingTagId.PageSize)]
		public int PageSize { get; set; }

		/// <summary>
		/// Converts through ConvertToMessage.
		/// </summary>
		public static FindCourseMembersRequest Convert(Message message)
		{
			return ConvertToMessage<FindCourseMembersRequest>(message);
		}
	}
}
