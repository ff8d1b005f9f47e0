/*
 * Client request holding one search string, stored in SearchStr but sent under the SearchString
 * tag.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Training
{
	[MessageClass(TrainingTagId.GetCourseInfoRequest)]
	class GetCourseInfoRequest : ClientRequestMessage
	{
		/// <summary>
		/// 搜索字符串：课程名称/教师姓名
		/// </summary>
		[MessageMember(TrainingTagId.SearchString)]
		public string SearchStr { set; get; }

		/// <summary>
		/// Delegates to ConvertToMessage.
		/// </summary>
		public static GetCourseInfoRequest Convert(Message message)
		{
			return ConvertToMessage<GetCourseInfoRequest>(message);
		}
	}
}
