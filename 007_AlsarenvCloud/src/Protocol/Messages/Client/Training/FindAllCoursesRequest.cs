/*
 * Request with no fields of its own; only the FindAllCoursesRequest class tag and any inherited
 * members identify it.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Training
{
	[MessageClass(TrainingTagId.FindAllCoursesRequest)]
	class FindAllCoursesRequest:DictionaryMessage
	{
		public static FindAllCoursesRequest Convert(Message message)
		{
			return ConvertToMessage<FindAllCoursesRequest>(message);
		}
	}
}
