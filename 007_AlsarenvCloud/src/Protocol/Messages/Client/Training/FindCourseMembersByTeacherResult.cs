/*
 * Result holding a read-only list of StudentMessage items, decoded from the Students list tag with
 * StudentMessage as the item tag.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Training
{
	[MessageClass(TrainingTagId.FindCourseMembersByTeacherResult)]
	class FindCourseMembersByTeacherResult: DictionaryMessage
	{
		[MessageListMember(TrainingTagId.Students, TrainingTagId.StudentMessage)]
		public IReadOnlyList<StudentMessage> Students { set; get; }

		/// <summary>
		/// Delegates to ConvertToMessage.
		/// </summary>
		public static FindCourseMembersByTeacherResult Convert(Message message)
		{
			return ConvertToMessage<FindCourseMembersByTeacherResult>(message);
		}
	}
}
