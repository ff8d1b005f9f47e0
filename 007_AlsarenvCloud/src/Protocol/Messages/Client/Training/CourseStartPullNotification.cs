/*
 * Course-channel notification under its own class tag; every field and channel lookup comes from
 * CourseChannelMessage.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Training
{
	[MessageClass(TrainingTagId.CourseStartPullNotification)]
	class CourseStartPullNotification : CourseChannelMessage
	{
		public static CourseStartPullNotification Convert(Message message)
		{
			return ConvertToMessage<CourseStartPullNotification>(message);
		}
	}
}
