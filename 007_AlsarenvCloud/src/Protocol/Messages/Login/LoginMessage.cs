using System;
using System.Security.Cryptography;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Protocol.Messages.Login
{
	/// <summary>
	/// Request that carries the user's credentials and client identity. The tag on each member
	/// fixes where that value sits on the wire, so a tag must not be reused within this class.
	/// </summary>
	[MessageClass(LoginTagId.Login2)]
	public class LoginRequest2 : ClientRequestMessage
	{
		/// <summary>
		/// 用户名
		/// </summary>
		[MessageMember(LoginTagId.UserName)]
		public string Name
		{
			get;
			set;
		}

		/// <summary>
		/// 用户密码
		/// </summary>
		[MessageMember(LoginTagId.UserPassword)]
		public string Password
		{
			get;
			set;
		}

		/// <summary>
		/// 登录来源
		/// </summary> 
		[MessageMember(LoginTagId.LoginSource)]
		public LoginSource Source
		{
			get;
			set;
		}

		/// <summary>
		/// 登录类型
		/// </summary>
		[MessageMember(LoginTagId.LoginType)]
		public LoginType Type
		{
			get;
			set;
		}

		/// <summary>
		/// 强制登入标记
		/// </summary>
		[MessageMember(LoginTagId.ForceLogin)]
		public bool Force
		{
			// When true, the request asks the server to complete the login even if it would
			// otherwise refuse it, for example because the session is already open.
			get; 
			set;
		}

		/// <summary>
		/// 客户端Id
		/// </summary>
		[MessageMember(LoginTagId.ClientId)]
		public string ClientId
		{
			get;
			set;
		}

		/// <summary>
		/// 客户端版本号
		/// </summary>
		[MessageMember(LoginTagId.ClientVersion)]
		public string ClientVersion
		{
			get;
			set;
		}

		/// <summary>
		/// 将Message转换为LoginRequest2。
		/// </summary>
		/// <param name="message">消息实例。</param>
		/// <returns>LoginRequest2实例，转换失败则返回null。</returns>
		public new static LoginRequest2 Convert(Message message)
		{
			// Returns null when the message cannot be mapped onto this type, so callers must check
			// the result before reading its fields.
			return ConvertToMessage<LoginRequest2>(message);
		}
	}

	/// <summary>
	/// Reply to LoginRequest2. It carries the same fields as LoginResult plus NetworkType, and it
	/// is registered under its own result tag so the two replies can be told apart.
	/// </summary>
	[MessageClass(LoginTagId.LoginResult2)]
	public class LoginResult2 : DictionaryMessage
	{
		/// <summary>
		/// 登录状态
		/// </summary>
		[MessageMember(LoginTagId.LoginStatus)]
		public LoginStatus Status
		{
			get;
			set;
		}

		/// <summary>
		/// 账号Id
		/// </summary>
		[MessageMember(LoginTagId.AccountId)]
		public string AccountId
		{
			get;
			set;
		}

		/// <summary>
		/// 账号会话Id
		/// </summary>
		[MessageMember(LoginTagId.AccountSessionId)]
		public string AccountSessionId
		{
			get;
			set;
		}

		/// <summary>
		/// 服务端IP类型
		/// </summary>
		[MessageMember(LoginTagId.NetworkType)]
		public ServerNetWork NetworkType
		{
			// Tells the client which kind of server address to use after login. The values are
			// defined by ServerNetWork.
			get;
			set;
		}

		/// <summary>
		/// 将Message转换为LoginResult2。
		/// </summary>
		/// <param name="message">消息实例。</param>
		/// <returns>LoginResult2实例，转换失败则返回null。</returns>
		public new static LoginResult2 Convert(Message message)
		{
			return ConvertToMessage<LoginResult2>(message);
		}
	}

	/// <summary>
	/// Reply that has no network type, matched to this class by the LoginResult tag.
	/// </summary>
	[MessageClass(LoginTagId.LoginResult)]
	public class LoginResult : DictionaryMessage
	{

		/// <summary>
		/// 登录状态
		/// </summary>
		[MessageMember(LoginTagId.LoginStatus)]
		public LoginStatus Status
		{
			get;
			set;
		}

		/// <summary>
		/// 账号Id
		/// </summary>
		[MessageMember(LoginTagId.AccountId)]
		public string AccountId
		{
			get;
			set;
		}

		/// <summary>
		/// 账号会话Id
		/// </summary>
		[MessageMember(LoginTagId.AccountSessionId)]
		public string AccountSessionId
		{
			get;
			set;
		}

		/// <summary>
		/// 将Message转换为LoginResult。
		/// </summary>
		/// <param name="message">消息实例。</param>
		/// <returns>LoginResult实例，转换失败则返回null。</returns>
		public new static LoginResult Convert(Message message)
		{
			return ConvertToMessage<LoginResult>(message);
		}
	}

	#region Logoff

	/// <summary>
	/// Logoff request that sends the user name and password again along with source and type.
	/// NewLogoffRequest identifies the account by AccountId instead.
	/// </summary>
	[MessageClass(LoginTagId.Logoff)]
	internal class LogoffRequest : ClientRequestMessage
	{
		/// <summary>
		/// 用户名
		/// </summary>
		[MessageMember(LoginTagId.UserName)]
		public string Name
		{
			get;
			set;
		}

		/// <summary>
		/// 用户密码
		/// </summary>
		[MessageMember(LoginTagId.UserPassword)]
		public string Password
		{
			get;
			set;
		}

		/// <summary>
		/// 登录来源
		/// </summary> 
		[MessageMember(LoginTagId.LoginSource)]
		public LoginSource Source
		{
			get;
			set;
		}

		/// <summary>
		/// 登录类型
		/// </summary>
		[MessageMember(LoginTagId.LoginType)]
		public LoginType Type
		{
			get;
			set;
		}

		/// <summary>
		/// 将Message转换为LogoffRequest。
		/// </summary>
		/// <param name="message">消息实例。</param>
		/// <returns>LogoffRequest实例，转换失败则返回null。</returns>
		public new static LogoffRequest Convert(Message message)
		{
			return ConvertToMessage<LogoffRequest>(message);
		}
	}

	[MessageClass(LoginTagId.LogoffResult)]
	internal class LogoffResult : DictionaryMessage
	{
		/// <summary>
		/// 退出登录状态
		/// </summary>
		[MessageMember(LoginTagId.LogoffStatus)]
		public LogoffStatus Status
		{
			get;
			set;
		}

		/// <summary>
		/// 将Message转换为LogoffResult。
		/// </summary>
		/// <param name="message">消息实例。</param>
		/// <returns>LogoffResult实例，转换失败则返回null。</returns>
		public new static LogoffResult Convert(Message message)
		{
			return ConvertToMessage<LogoffResult>(message);
		}
	}

	/// <summary>
	/// Logoff that sends the account id instead of credentials. It uses the NewLogoff tag, so the
	/// server treats it as a separate message from LogoffRequest.
	/// </summary>
	[MessageClass(LoginTagId.NewLogoff)]
	internal class NewLogoffRequest : ClientRequestMessage
	{
		/// <summary>
		/// 账号Id
		/// </summary>
		[MessageMember(LoginTagId.AccountId)]
		public string AccountId
		{
			get;
			set;
		}

		/// <summary>
		/// 登录来源
		/// </summary> 
		[MessageMember(LoginTagId.LoginSource)]
		public LoginSource Source
		{
			get;
			set;
		}

		/// <summary>
		/// 登录类型
		/// </summary>
		[MessageMember(LoginTagId.LoginType)]
		public LoginType Type
		{
			get;
			set;
		}

		/// <summary>
		/// 将Message转换为NewLogoffRequest。
		/// </summary>
		/// <param name="message">消息实例。</param>
		/// <returns>NewLogoffRequest实例，转换失败则返回null。</returns>
		public new static NewLogoffRequest Convert(Message message)
		{
			return ConvertToMessage<NewLogoffRequest>(message);
		}
	}
	#endregion

	#region Register

	/// <summary>
	/// Registration request. It derives from DictionaryMessage rather than ClientRequestMessage, so
	/// it does not inherit whatever ClientRequestMessage adds.
	/// </summary>
	[MessageClass(LoginTagId.NewRegistInfo)]
	internal class NewRegistInfoRequest : DictionaryMessage
	{
		/// <summary>
		/// 申请资料
		/// </summary>
		[MessageMember(LoginTagId.RegistInfo)]
		public RegistInfoMessage ApplyInfo
		{
			// Nested message whose own class tag, RegistInfo, is also the member tag used here.
			get;
			set;
		}

		/// <summary>
		/// 将Message转换为NewRegistInfoRequest。
		/// </summary>
		/// <param name="message">消息实例。</param>
		/// <returns>NewRegistInfoRequest实例，转换失败则返回null。</returns>
		public new static NewRegistInfoRequest Convert(Message message)
		{
			return ConvertToMessage<NewRegistInfoRequest>(message);
		}
	}

	[MessageClass(LoginTagId.NewRegistInfoResult)]
	internal class NewRegistInfoResult : DictionaryMessage
	{
		/// <summary>
		/// 注册状态
		/// </summary>
		[MessageMember(LoginTagId.RegistStatus)]
		public RegistStatus RegistStatus
		{
			get;
			set;
		}

		/// <summary>
		/// 将Message转换为NewRegistInfoResult。
		/// </summary>
		/// <param name="message">消息实例。</param>
		/// <returns>NewRegistInfoResult实例，转换失败则返回null。</returns>
		public new static NewRegistInfoResult Convert(Message message)
		{
			return ConvertToMessage<NewRegistInfoResult>(message);
		}
	}

	/// <summary>
	/// Account details sent during registration. The Id, UserName and UserPassword tags are shared
	/// with the login messages, but each message class maps them separately.
	/// </summary>
	[MessageClass(LoginTagId.RegistInfo)]
	internal class RegistInfoMessage : DictionaryMessage
	{
		/// <summary>
		/// 账号Id
		/// </summary>
		[MessageMember(LoginTagId.AccountId)]
		public string Id
		{
			get;
			set;
		}

		/// <summary>
		/// 账号创建时间
		/// </summary>
		[MessageMember(LoginTagId.CreateTime)]
		public DateTime CreateTime
		{
			// Because DateTime is a value type, it defaults to DateTime.MinValue when the sender
			// leaves it unset.
			get; 
			set;
		}

		/// <summary>
		/// 用户名
		/// </summary>
		[MessageMember(LoginTagId.UserName)]
		public string Name
		{
			get;
			set;
		}

		/// <summary>
		/// 用户密码
		/// </summary>
		[MessageMember(LoginTagId.UserPassword)]
		public string Password
		{
			get;
			set;
		}

		/// <summary>
		/// 姓
		/// </summary>
		[MessageMember(LoginTagId.LastName)]
		public string LastName
		{
			get;
			set;
		}

		/// <summary>
		/// 名
		/// </summary>
		[MessageMember(LoginTagId.FirstName)]
		public string FirstName
		{
			get;
			set;
		}

		/// <summary>
		/// 联系电话
		/// </summary>
		[MessageMember(LoginTagId.Phone)]
		public string Phone
		{
			get;
			set;
		}

		/// <summary>
		/// 联系邮箱
		/// </summary>
		[MessageMember(LoginTagId.Email)]
		public string Email
		{
			get;
			set;
		}

		/// <summary>
		/// 身份ID
		/// </summary>
		[MessageMember(LoginTagId.CertificationId)]
		public string CertificationId
		{
			get;
			set;
		}

		/// <summary>
		/// 将Message转换为RegistInfoMessage。
		/// </summary>
		/// <param name="message">消息实例。</param>
		/// <returns>RegistInfoMessage实例，转换失败则返回null。</returns>
		public new static RegistInfoMessage Convert(Message message)
		{
			return ConvertToMessage<RegistInfoMessage>(message);
		}
	}
	#endregion

	#region Scan
	/// <summary>
	/// 扫码登录请求
	/// </summary>
	[MessageClass(LoginTagId.ScanLoginRequest)]
	internal class ScanLoginRequest : ClientRequestMessage
	{
		/// <summary>
		/// 唯一码
		/// </summary>
		[MessageMember(LoginTagId.UniqueCode)]
		public string UniqueCode
		{
			get;
			set;
		}
		/// <summary>
		/// 账户ID
		/// </summary>
		[MessageMember(LoginTagId.AccountId)]
		public string AccountId
		{
			get;
			set;
		}

		/// <summary>
		/// 登录来源
		/// </summary>
		[MessageMember(LoginTagId.LoginSource)]
		public LoginSource LoginSource
		{
			get;
			set;
		}

		/// <summary>
		/// 附加信息
		/// </summary>
		[MessageMember(LoginTagId.AdditionalInformation)]
		public string AdditionalInformation
		{
			get;
			set;
		}

		/// <summary>
		/// Returns null when the message is not a ScanLoginRequest.
		/// </summary>
		public new static ScanLoginRequest Convert(Message message)
		{
			return ConvertToMessage<ScanLoginRequest>(message);
		}
	}
	/// <summary>
	/// 扫码成功 主动推送
	/// </summary>
	[MessageClass(LoginTagId.ScanSuccessNotification)]
	public class ScanSuccessNotification : DictionaryMessage
	{
		/// <summary>
		/// 唯一码
		/// </summary>
		[MessageMember(LoginTagId.UniqueCode)]
		public string UniqueCode
		{
			get;
			set;
		}
		/// <summary>
		/// 账户ID
		/// </summary>
		[MessageMember(LoginTagId.AccountId)]
		public string AccountId
		{
			get;
			set;
		}

		/// <summary>
		/// 账户名称
		/// </summary>
		[MessageMember(LoginTagId.AccountName)]
		public string AccountName
		{
			get;
			set;
		}

		/// <summary>
		/// 账户会话ID
		/// </summary>
		[MessageMember(LoginTagId.AccountSessionId)]
		public string AccountSessionId
		{
			get;
			set;
		}

		/// <summary>
		/// 登录状态
		/// </summary>
		[MessageMember(LoginTagId.LoginStatus)]
		public LoginStatus Status
		{
			get;
			set;
		}

		/// <summary>
		/// 将Message转换为ScanSuccessNotification。
		/// </summary>
		/// <param name="message">消息实例。</param>
		/// <returns>ScanSuccessNotification实例，转换失败则返回null。</returns>
		public new static ScanSuccessNotification Convert(Message message)
		{
			return ConvertToMessage<ScanSuccessNotification>(message);
		}
	}

	#endregion

	#region VisitorLogin
	/// <summary>
	/// 游客登录请求
	/// </summary>
	[MessageClass(LoginTagId.VisitorLoginRequest)]
	internal class VisitorLoginRequest : ClientRequestMessage
	{
		/// <summary>
		/// 账户ID
		/// </summary>
		[MessageMember(LoginTagId.AccountId)]
		public string AccountId
		{
			get;
			set;
		}

		/// <summary>
		/// APP客户端SessionId
		/// </summary>
		[MessageMember(LoginTagId.AccountSessionId)]
		public string SessionId
		{
			get;
			set;
		}

		/// <summary>
		/// 登录来源
		/// </summary>
		[MessageMember(LoginTagId.LoginSource)]
		public LoginSource Source
		{
			get;
			set;
		}

		/// <summary>
		/// Returns null when the message is not a VisitorLoginRequest.
		/// </summary>
		public new static VisitorLoginRequest Convert(Message message)
		{
			return ConvertToMessage<VisitorLoginRequest>(message);
		}
	}
	/// <summary>
	/// 游客注销请求
	/// </summary>
	[MessageClass(LoginTagId.VisitorLogoffRequest)]
	internal class VisitorLogoffRequest : ClientRequestMessage
	{
		/// <summary>
		/// 账户ID
		/// </summary>
		[MessageMember(LoginTagId.AccountId)]
		public string AccountId
		{
			get;
			set;
		}

		/// <summary>
		/// 登录来源
		/// </summary>
		[MessageMember(LoginTagId.LoginSource)]
		public LoginSource Source
		{
			get;
			set;
		}

		/// <summary>
		/// Returns null when the message is not a VisitorLogoffRequest.
		/// </summary>
		public new static VisitorLogoffRequest Convert(Message message)
		{
			return ConvertToMessage<VisitorLogoffRequest>(message);
		}
	}
	#endregion
}
