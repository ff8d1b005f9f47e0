/*
 * Request message carrying a course id, a live data source type, a terminal id and two flags. Each
 * value is read from or written to the TrainingTagId key named in its MessageMember attribute.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Training
{
	[MessageClass(TrainingTagId.ChangeTerminalLiveActiveRequest)]
	class ChangeTerminalLiveActiveRequest: ClientRequestMessage
	{
		/// <summary>
		/// 课程ID
		/// </summary>
		[MessageMember(TrainingTagId.CourseId)]
		public string CourseId { set; get; }

		[MessageMember(TrainingTagId.LiveDataSourceType)]
		public LiveDataSourceType LiveDataSourceType { set; get; }
		/// <summary>
		/// 教师平板资料
		/// </summary>
		[MessageMember(TrainingTagId.TerminalId)]
		public string TerminalId { set; get; }

		[MessageMember(TrainingTagId.IsActive)]
		public bool IsActive { get; set; }

		[MessageMember(TrainingTagId.IsSwitchTerminal)]
		public bool IsSwitchTerminal { get; set; }

		/// <summary>
		/// Hands the received Message to the inherited ConvertToMessage, with this class as the
		/// target type.
		/// </summary>
		public static ChangeTerminalLiveActiveRequest Convert(Message message)
		{
			return ConvertToMessage<ChangeTerminalLiveActiveRequest>(message);
		}
	}
}
