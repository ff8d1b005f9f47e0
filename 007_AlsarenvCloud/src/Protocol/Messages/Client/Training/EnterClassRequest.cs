/*
 * Client request pairing a course id with the account id that enters it, both bound to
 * TrainingTagId keys.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Training
{
	/// <summary>
	/// 进入课程请求
	/// </summary>
	[MessageClass(TrainingTagId.EnterClassRequest)]
	class EnterClassRequest: ClientRequestMessage
	{
		/// <summary>
		/// 课程Id
		/// </summary>
		[MessageMember(TrainingTagId.CourseId)]
		public string CourseId { set; get; }

		/// <summary>
		/// 进入账户Id
		/// </summary>
		[MessageMember(TrainingTagId.AccountId)]
		public string AccountId { set; get; }

		/// <summary>
		/// Turns a received Message into this request through ConvertToMessage.
		/// </summary>
		public static EnterClassRequest Convert(Message message)
		{
			return ConvertToMessage<EnterClassRequest>(message);
		}

	}
}
