/*
 * Carries everything needed to register an account: registration info with its category, a verify
 * code, an account name and a password, each keyed by a RegisterAccountTagId tag. It is a plain
 * dictionary message, and Convert recovers it from a generic Message.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.RegisterAccount
{
    /// <summary>
    /// The registration info, verify code and category tags are the same as in
    /// CheckVerifyCodeRequest, so both messages expose those fields under identical tags.
    /// AccountName and Password add the credentials.
    /// </summary>
    [MessageClass(RegisterAccountTagId.RegisterAccountRequest)]
    internal class RegistAccountRequest : DictionaryMessage
    {
        /// <summary>
        ///     此消息中包含的注册消息
        /// </summary>
        [MessageMember(RegisterAccountTagId.RegistInfo)]
        public string RegistInfo { get; set; }

        /// <summary>
        ///     验证码
        /// </summary>
        [MessageMember(RegisterAccountTagId.VerifyCode)]
        public string VerifyCode { get; set; }

        /// <summary>
        ///     账户名称
        /// </summary>
        [MessageMember(RegisterAccountTagId.AccountName)]
        public string AccountName { get; set; }

        /// <summary>
        ///     账户对应的含密码
        /// </summary>
        [MessageMember(RegisterAccountTagId.Password)]
        public string Password { get; set; }

        /// <summary>
        ///     登录账户时使用的注册消息种类
        /// </summary>
        [MessageMember(RegisterAccountTagId.RegistInfoCategory)]
        public RegistInfoCategory RegistInfoCategory { get; set; }

        /// <summary>
        /// 转换为RegistAccountRequest，若无法转换，抛出异常
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        /// <exception cref="PrimitiveCastException">无法类型转换时出此异常</exception>
        public static RegistAccountRequest Convert(Message message)
        {
            return ConvertToMessage<RegistAccountRequest>(message);
        }

        public RegistAccountRequest() : base()
        {
        }
    }
}
