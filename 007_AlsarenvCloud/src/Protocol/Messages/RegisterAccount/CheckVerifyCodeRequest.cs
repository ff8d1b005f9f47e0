/*
 * Carries a verify code along with registration info, that info's category and a user name, each
 * keyed by a RegisterAccountTagId tag. Convert turns a generic Message into this typed form.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.RegisterAccount
{
    /// <summary>
    /// Public and a plain DictionaryMessage, unlike the ClientRequestMessage-based password
    /// recovery requests in this folder.
    /// </summary>
    [MessageClass(RegisterAccountTagId.CheckVerifyCodeRequest)]
    public class CheckVerifyCodeRequest : DictionaryMessage
    {
        /// <summary>
        ///     注册码
        /// </summary>
        [MessageMember(RegisterAccountTagId.VerifyCode)]
        public string VerifyCode { get; set; }

        /// <summary>
        ///     注册消息分类
        /// </summary>
        [MessageMember(RegisterAccountTagId.RegistInfoCategory)]
        public RegistInfoCategory RegistInfoCategory { get; set; }

        /// <summary>
        ///     注册消息
        /// </summary>
        [MessageMember(RegisterAccountTagId.RegistInfo)]
        public string RegistInfo { get; set; }

        /// <summary>
        ///     用户名
        /// </summary>
        [MessageMember(RegisterAccountTagId.AccountName)]
        public string UserName { get; set; }

        /// <summary>
        /// 转换为CheckVerifyCodeRequest，若无法转换，抛出异常
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        /// <exception cref="PrimitiveCastException">无法类型转换时出此异常</exception>
        public static CheckVerifyCodeRequest Convert(Message message)
        {
            // Inherited generic conversion bound to this class. RegistInfoCategory is an
            // enum-typed property whose tag is shared with the other registration messages.
            return ConvertToMessage<CheckVerifyCodeRequest>(message);
        }

        public CheckVerifyCodeRequest() : base()
        {
        }
    }
}
