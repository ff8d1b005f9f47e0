/*
 * Course-channel notification with its own class tag, inheriting the Channels list and the cached
 * channel lookups unchanged.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Training
{
	[MessageClass(TrainingTagId.CourseStartPushNotification)]
	class CourseStartPushNotification : CourseChannelMessage
	{
		public static CourseStartPushNotification Convert(Message message)
		{
			return ConvertToMessage<CourseStartPushNotification>(message);
		}
	}
}
