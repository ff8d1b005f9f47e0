/*
 * Describes one channel of a course: its id, upload and download URLs, a ChannelDescription and an
 * active flag, each mapped to a TrainingTagId key.
 */
using System;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Protocol.Messages.Client.Training
{
	/// <summary>
	/// 通道数据
	/// </summary>
	[MessageClass(TrainingTagId.ChannelMessage)]
	class ChannelMessage : DictionaryMessage
	{
		[MessageMember(TrainingTagId.Id)]
		public string Id { set; get; }

		[MessageMember(TrainingTagId.UpLoadUrl)]
		public string UpLoadUrl { set; get; }

		[MessageMember(TrainingTagId.DownLoadUrl)]
		public string DownLoadUrl { set; get; }

		/// <summary>
		/// CourseChannelMessage compares this value with DeskChannel and TerminalChannel to pick
		/// the main and deputy channels.
		/// </summary>
		[MessageMember(TrainingTagId.ChannelDescription)]
		public ChannelDescription Description { set; get; }

		[MessageMember(TrainingTagId.IsActive)]
		public bool IsActive { get; set; }

		public static ChannelMessage Convert(Message message)
		{
			return ConvertToMessage<ChannelMessage>(message);
		}

	}
}
