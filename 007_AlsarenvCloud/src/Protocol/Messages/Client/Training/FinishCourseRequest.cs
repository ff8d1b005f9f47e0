/*
 * Client request carrying just a course id under the CourseId tag; Convert builds it from a raw
 * Message.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Training
{
	[MessageClass(TrainingTagId.FinishCourseRequest)]
	class FinishCourseRequest:ClientRequestMessage
	{
		/// <summary>
		/// 课程Id
		/// </summary>
		[MessageMember(TrainingTagId.CourseId)]
		public string CourseId { set; get; }

		public static FinishCourseRequest Convert(Message message)
		{
			return ConvertToMessage<FinishCourseRequest>(message);
		}
	}
}
