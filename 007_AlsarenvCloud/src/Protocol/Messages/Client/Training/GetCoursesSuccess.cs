/*
 * Reply holding a read-only list of CourseMessage items, decoded from the Courses container tag
 * with CourseMessage as each item's tag.
 */
using System;
using Alsaren.IUS.Common.Transfer;
using System.Collections.Generic;

namespace Alsaren.vCloud.Protocol.Messages.Client.Training
{
	/// <summary>
	///返回查询学员课程列表（报名课程 未开始课程 已发布课程）的响应
	/// </summary>
	[MessageClass(TrainingTagId.GetCoursesSuccess)]
	class GetCoursesSuccess : DictionaryMessage
	{
		/// <summary>
		/// 课程数据列
		/// </summary>
		[MessageListMember(TrainingTagId.Courses, TrainingTagId.CourseMessage)]
		public IReadOnlyList<CourseMessage> Courses { set; get; }

		/// <summary>
		/// Delegates to ConvertToMessage for this type.
		/// </summary>
		public static GetCoursesSuccess Convert(Message message)
		{
			return ConvertToMessage<GetCoursesSuccess>(message);
		}
	}
}
