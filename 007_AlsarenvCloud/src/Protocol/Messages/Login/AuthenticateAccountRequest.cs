/*
 * Carries the user name, password and login type for an account check as a client request, and
 * Convert turns a generic Message back into this typed form.
 */
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Protocol.Messages.Login
{
    /// <summary>
    /// Derives from ClientRequestMessage rather than DictionaryMessage. Its name, password and
    /// login type tags are the same LoginTagId values that LoginRequest uses.
    /// </summary>
    [MessageClass(LoginTagId.AuthenticateAccount)]
    internal class AuthenticateAccountRequest : ClientRequestMessage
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
        ///     登录类型
        /// </summary>
        [MessageMember(LoginTagId.LoginType)]
        public LoginType Type { get; set; }

        /// <summary>
        /// 转换为AuthenticateAccountRequest，若无法转换，抛出异常
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        /// <exception cref="PrimitiveCastException">无法类型转换时出此异常</exception>
        public static AuthenticateAccountRequest Convert(Message message)
        {
            return ConvertToMessage<AuthenticateAccountRequest>(message);
        }

        public AuthenticateAccountRequest() : base()
        {
        }
    }
}
