/*
 * Member listing with the teacher id, a Students list and a CourseMembers list, each list decoded
 * from its own container and item tags, plus TotalCount for paging.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Training
{
	[MessageClass(TrainingTagId.FindCourseMembersResult)]
	class FindCourseMembersResult : DictionaryMessage
	{
		[MessageMember(TrainingTagId.TeacherId)]
		public string TeacherId { set; get; }

		[MessageListMember(TrainingTagId.Students, TrainingTagId.StudentMessage)]
		public IReadOnlyList<StudentMessage> Students { set; get; }

		// Members the newer client reads.
		[MessageListMember(TrainingTagId.CourseMembers, TrainingTagId.CourseMemberMessage)]
		public IReadOnlyList<CourseMemberMessage> CourseMembers { get; set; }

		/// <summary>
		/// TotalCount comes from the message itself, not from the length of either list.
		/// </summary>
		[MessageMember(TrainingTagId.TotalCount)]
		public int TotalCount { get; set; }

		public static FindCourseMembersResult Convert(Message message)
		{
			return ConvertToMessage<FindCourseMembersResult>(message);
		}
	}
}
