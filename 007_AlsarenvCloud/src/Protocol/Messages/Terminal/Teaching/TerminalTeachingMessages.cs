/*
 * Defines the cloud-teaching login reply and the logoff request and reply. The login reply reports
 * a LoginStatus and the account, the logoff request names the account to sign out, and the logoff
 * reply reports a LogoffStatus. AccountId uses one tag in both the login reply and the logoff
 * request.
 */
using System;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Protocol.Messages.Terminal.Teaching
{
	/// <summary>
	/// 云医教登录结果
	/// </summary>
	[MessageClass(TerminalTeachingTagId.TerminalTeachingLoginResult)]
	class TerminalTeachingLoginResult : DictionaryMessage
	{
		/// <summary>
		/// 登录状态
		/// </summary>
		[MessageMember(TerminalTeachingTagId.LoginStatus)]
		public LoginStatus Status { get; set; }
		/// <summary>
		/// 用户账号
		/// </summary>
		[MessageMember(TerminalTeachingTagId.AccountId)]
		public string AccountId { get; set; }
		/// <summary>
		/// 转换
		/// </summary>
		/// <param name="message"></param>
		/// <returns></returns>
		public new static TerminalTeachingLoginResult Convert(Message message)
		{
			return ConvertToMessage<TerminalTeachingLoginResult>(message);
		}
	}
	/// <summary>
	/// Derives from ClientRequestMessage, unlike the two result types here, which are plain
	/// DictionaryMessage.
	/// </summary>
	[MessageClass(TerminalTeachingTagId.TerminalTeachingLogoffRequest)]
	class TerminalTeachingLogoffRequest :ClientRequestMessage
	{
		/// <summary>
		/// 用户登录名
		/// </summary>
		[MessageMember(TerminalTeachingTagId.AccountId)]
		public string AccountId { get; set; }

		public new static TerminalTeachingLogoffRequest Convert(Message message)
		{
			// Hides the inherited Convert, so callers must name this type to get the typed result.
			return ConvertToMessage<TerminalTeachingLogoffRequest>(message);
		}
	}
	/// <summary>
	/// Carries only the logoff status; unlike the login result, it returns no account id.
	/// </summary>
	[MessageClass(TerminalTeachingTagId.TerminalTeachingLogoffResult)]
	class TerminalTeachingLogoffResult : DictionaryMessage
	{
		/// <summary>
		/// 退出状态
		/// </summary>
		[MessageMember(TerminalTeachingTagId.LogoffStatus)]
		public LogoffStatus Status { get; set; }
		/// <summary>
		/// 转换
		/// </summary>
		/// <param name="message"></param>
		/// <returns></returns>
		public new static TerminalTeachingLogoffResult Convert(Message message)
		{
			return ConvertToMessage<TerminalTeachingLogoffResult>(message);
		}
	}
}
