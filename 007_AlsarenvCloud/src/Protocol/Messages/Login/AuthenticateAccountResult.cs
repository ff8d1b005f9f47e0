/*
 * Holds the status returned for an account authentication, which Convert reads from a dictionary
 * message.
 */
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Protocol.Messages.Login
{
    /// <summary>
    /// The status member is keyed by LoginTagId.LogoffStatus, so a reader must look up that tag to
    /// find the result.
    /// </summary>
    [MessageClass(LoginTagId.AuthenticateAccountResult)]
    internal class AuthenticateAccountResult : DictionaryMessage
    {
        /// <summary>
        ///     验证结果
        /// </summary>
        [MessageMember(LoginTagId.LogoffStatus)]
        public AuthenticateStatus Status { get; set; }

        /// <summary>
        /// 转换为AuthenticateAccountResult，若无法转换，抛出异常
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        /// <exception cref="PrimitiveCastException">无法类型转换时出此异常</exception>
        public static AuthenticateAccountResult Convert(Message message)
        {
            // Typed wrapper over the inherited generic converter.
            return ConvertToMessage<AuthenticateAccountResult>(message);
        }

        public AuthenticateAccountResult() : base()
        {
        }
    }
}
