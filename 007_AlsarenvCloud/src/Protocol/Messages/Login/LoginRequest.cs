/*
 * Describes a full login request with credentials, source, type, a force flag and a client id,
 * each bound to a LoginTagId member tag. It derives from ClientRequestMessage and is public, and
 * Convert recovers it from a generic Message.
 */
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Protocol.Messages.Login
{
    /// <summary>
    /// The UserName, UserPassword and LoginType tags are shared with AuthenticateAccountRequest, so
    /// a reader keyed by tag finds the same fields in both messages.
    /// </summary>
    [MessageClass(LoginTagId.Login)]
    public class LoginRequest : ClientRequestMessage
    {
        /// <summary>
        ///     用户名
        /// </summary>
        [MessageMember(LoginTagId.UserName)]
        public string Name { get; set; }

        /// <summary>
        ///     密码
        /// </summary>
        [MessageMember(LoginTagId.UserPassword)]
        public string Password { get; set; }

        /// <summary>
        ///     登录来源
        /// </summary>
        [MessageMember(LoginTagId.LoginSource)]
        public LoginSource Source { get; set; }

        /// <summary>
        ///     登录类型
        /// </summary>
        [MessageMember(LoginTagId.LoginType)]
        public LoginType Type { get; set; }

        /// <summary>
        ///     是否强制登录
        /// </summary>
        [MessageMember(LoginTagId.ForceLogin)]
        public bool Force { get; set; }

        /// <summary> 
        ///     客户端Id
        /// </summary>
        [MessageMember(LoginTagId.ClientId)]
        public string ClientId { get; set; }

        /// <summary>
        /// 转换为LoginRequest，若无法转换，抛出异常
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        /// <exception cref="PrimitiveCastException">无法类型转换时出此异常</exception>
        public static LoginRequest Convert(Message message)
        {
            return ConvertToMessage<LoginRequest>(message);
        }

        /// <summary>
        /// Parameterless constructor for building an outgoing request before its properties are
        /// set.
        /// </summary>
        public LoginRequest() : base()
        {
        }
    }
}
