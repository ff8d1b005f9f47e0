/*
 * Result holding a conversation id, a conversation name and the master user's id, each under its
 * own TrainingTagId key.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Training
{
	[MessageClass(TrainingTagId.EnterClassResult)]
	class EnterClassResult : DictionaryMessage
	{
		/// <summary>
		/// 进入课程的会话Id
		/// </summary>
		[MessageMember(TrainingTagId.ConversationId)]
		public string ConversationId { set; get; }

		/// <summary>
		/// 进入课程的会话名称
		/// </summary>
		[MessageMember(TrainingTagId.ConversationName)]
		public string ConversationName { set; get; }

		/// <summary>
		/// 群主的用户Id
		/// </summary>
		[MessageMember(TrainingTagId.MasterId)]
		public string MasterId { set; get; }

		/// <summary>
		/// Builds the typed result from a raw Message through the inherited ConvertToMessage
		/// helper.
		/// </summary>
		public static EnterClassResult Convert(Message message)
		{
			return ConvertToMessage<EnterClassResult>(message);
		}
	}
}
