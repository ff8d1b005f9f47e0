/*
 * Carries account info, a verify code, a password and the code's category for code-based password
 * recovery. It is built on ClientRequestMessage, and Convert types it from a generic Message.
 */
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Protocol.Messages.RegisterAccount
{
    /// <summary>
    /// Reuses the AccountInfo and Password tags from RecoverPasswordByQuestionRequest. Its
    /// RegistInfoCategory tag labels the verify code's category, and it is the same tag the
    /// registration messages use for their info category.
    /// </summary>
    [MessageClass(RegisterAccountTagId.RecoverPasswordRequest)]
    internal class RecoverPasswordRequest : ClientRequestMessage
    {
        /// <summary>
        ///     账号信息
        /// </summary>
        [MessageMember(RegisterAccountTagId.AccountInfo)]
        public string AccountInfo { get; set; }

        /// <summary>
        ///     验证码
        /// </summary>
        [MessageMember(RegisterAccountTagId.VerifyCode)]
        public string VerifyCode { get; set; }

        /// <summary>
        ///     密码
        /// </summary>
        [MessageMember(RegisterAccountTagId.Password)]
        public string Password { get; set; }

        /// <summary>
        ///     验证码类型
        /// </summary>
        [MessageMember(RegisterAccountTagId.RegistInfoCategory)]
        public RegistInfoCategory RegistInfoCategory { get; set; }

        /// <summary>
        /// 转换为RecoverPasswordRequest，若无法转换，抛出异常
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        /// <exception cref="PrimitiveCastException">无法类型转换时出此异常</exception>
        public static RecoverPasswordRequest Convert(Message message)
        {
            // Typed result of the inherited generic converter.
            return ConvertToMessage<RecoverPasswordRequest>(message);
        }

        public RecoverPasswordRequest() : base()
        {
        }
    }
}
