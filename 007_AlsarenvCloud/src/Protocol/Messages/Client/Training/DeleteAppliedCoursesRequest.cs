/*
 * Client request carrying only the id of an applied course to delete, bound to the CourseId tag.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Training
{
	[MessageClass(TrainingTagId.DeleteAppliedCoursesRequest)]
	class DeleteAppliedCoursesRequest : ClientRequestMessage
	{
		///<summary>
		///课程id
		///</summary>
		[MessageMember(TrainingTagId.CourseId)]
		public string CourseId { get; set; }

		/// <summary>
		/// Delegates to ConvertToMessage.
		/// </summary>
		public static DeleteAppliedCoursesRequest Convert(Message message)
		{
			return ConvertToMessage<DeleteAppliedCoursesRequest>(message);
		}
	}
}
