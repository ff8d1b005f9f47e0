/*
 * Requests a verify code for registration info of a given category, along with a client language
 * string. It is a public dictionary message that Convert recovers from a generic Message.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.RegisterAccount
{
    /// <summary>
    /// Unlike the recovery variant, this request carries the RegistInfo tag and is not a
    /// ClientRequestMessage.
    /// </summary>
    [MessageClass(RegisterAccountTagId.SendVerifyCodeRequest)]
    public class SendVerifyCodeRequest : DictionaryMessage
    {
        /// <summary>
        ///     注册消息种类
        /// </summary>
        [MessageMember(RegisterAccountTagId.RegistInfoCategory)]
        public RegistInfoCategory RegistInfoCategory { get; set; }

        /// <summary>
        ///     注册消息
        /// </summary>
        [MessageMember(RegisterAccountTagId.RegistInfo)]
        public string RegistInfo { get; set; }

        /// <summary>
        ///     邮件使用的语言
        /// </summary>
        [MessageMember(RegisterAccountTagId.ClientLanguage)]
        public string ClientLanguage { get; set; }
        
        /// <summary>
        /// 转换为SendVerifyCodeRequest，若无法转换，抛出异常
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        /// <exception cref="PrimitiveCastException">无法类型转换时出此异常</exception>
        public static SendVerifyCodeRequest Convert(Message message)
        {
            // Delegates to the inherited generic converter.
            return ConvertToMessage<SendVerifyCodeRequest>(message);
        }

        /// <summary>
        /// Constructor for outgoing requests; the fields are set afterwards through the properties.
        /// </summary>
        public SendVerifyCodeRequest() : base()
        {
        }
    }
}
