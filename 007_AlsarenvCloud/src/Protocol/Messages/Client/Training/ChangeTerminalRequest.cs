/*
 * Request message naming a course and the terminal to switch to, each bound to a TrainingTagId
 * key.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Training
{
	[MessageClass(TrainingTagId.ChangeTerminalRequest)]
	class ChangeTerminalRequest:ClientRequestMessage
	{
		/// <summary>
		/// 课程ID
		/// </summary>
		[MessageMember(TrainingTagId.CourseId)]
		public string CourseId { set; get; }

		/// <summary>
		/// 切换的教师终端Id
		/// </summary>
		[MessageMember(TrainingTagId.TerminalId)]
		public string TerminalId { set; get; }

		/// <summary>
		/// Builds a typed ChangeTerminalRequest from a raw Message through the inherited
		/// ConvertToMessage.
		/// </summary>
		public static ChangeTerminalRequest Convert(Message message)
		{
			return ConvertToMessage<ChangeTerminalRequest>(message);
		}
	}
}
