/*
 * Asks for a password-recovery verify code. It names the account by info and category and gives a
 * client language string, as a ClientRequestMessage that Convert recovers from a generic Message.
 */
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Protocol.Messages.RegisterAccount
{
    /// <summary>
    /// Uses the same category and language tags as SendVerifyCodeRequest, but carries AccountInfo
    /// instead of RegistInfo and derives from ClientRequestMessage rather than DictionaryMessage.
    /// </summary>
    [MessageClass(RegisterAccountTagId.SendRecoverPasswordVerifyCodeRequest)]
    internal class SendRecoverPasswordVerifyCodeRequest : ClientRequestMessage
    {
        /// <summary>
        ///     用于登录账户的信息类型
        /// </summary>
        [MessageMember(RegisterAccountTagId.RegistInfoCategory)]
        public RegistInfoCategory RegistInfoCategory { get; set; }

        /// <summary>
        ///     账号信息
        /// </summary>
        [MessageMember(RegisterAccountTagId.AccountInfo)]
        public string AccountInfo { get; set; }

        /// <summary>
        ///     邮件使用的语言
        /// </summary>
        [MessageMember(RegisterAccountTagId.ClientLanguage)]
        public string ClientLanguage { get; set; }

        /// <summary>
        /// 转换为SendRecoverPasswordVerifyCodeRequest，若无法转换，抛出异常
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        /// <exception cref="PrimitiveCastException">无法类型转换时出此异常</exception>
        public static SendRecoverPasswordVerifyCodeRequest Convert(Message message)
        {
            // Inherited generic conversion bound to this type.
            return ConvertToMessage<SendRecoverPasswordVerifyCodeRequest>(message);
        }

        public SendRecoverPasswordVerifyCodeRequest() : base()
        {
        }
    }
}
