/*
 * Paged course query for one member id, narrowed by a keyword and a list of CourseFilter values.
 * The filters are decoded from the CourseFilters container tag, with CourseFilter as the item tag.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Protocol.Messages.Client.Training
{
	/// <summary>
	/// 获取学员课程列表
	/// </summary> 
	[MessageClass(TrainingTagId.FindCoursesByFilterRequest)]
	class FindCoursesByFilterRequest:ClientRequestMessage
	{
		/// <summary>
		/// 学员或教师Id
		/// </summary>
		[MessageMember(TrainingTagId.MemberId)]
		public string MemberId { set; get; }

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
		/// 搜索该学员下的课程
		/// </summary>
		[MessageMember(TrainingTagId.KeyWord)]
		public string KeyWord { set; get; }

		/// <summary>
		/// 课程筛选条件
		/// </summary>
		[MessageListMember(TrainingTagId.CourseFilters, TrainingTagId.CourseFilter)]
		public IReadOnlyList<CourseFilter> CourseFilters { set; get; }

		/// <summary>
		/// Builds the typed request from a raw Message through the inherited ConvertToMessage. The
		/// result carries the page, keyword and filter fields as decoded.
		/// </summary>
		public static FindCoursesByFilterRequest Convert(Message message)
		{
			return ConvertToMessage<FindCoursesByFilterRequest>(message);
		}
	}
}
