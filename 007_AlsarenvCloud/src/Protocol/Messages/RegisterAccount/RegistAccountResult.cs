/*
 * Returns a registration status using the same RegistAccountStatus enum and tag that
 * CheckVerifyCodeResult carries.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.RegisterAccount
{
    /// <summary>
    /// Public, so code outside this assembly can read the status; the class tag distinguishes it
    /// from the verify-code reply.
    /// </summary>
    [MessageClass(RegisterAccountTagId.RegisterAccountResult)]
    public class RegistAccountResult : DictionaryMessage
    {
        /// <summary>
        ///     注册账号请求的状态
        /// </summary>
        [MessageMember(RegisterAccountTagId.RegistAccountStatus)]
        public RegistAccountStatus RegistAccountStatus { get; set; }

        /// <summary>
        /// 转换Message为RegistAccountResult
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public static RegistAccountResult Convert(Message message)
        {
            return ConvertToMessage<RegistAccountResult>(message);
        }

        /// <summary>
        /// Constructor that only runs the base constructor.
        /// </summary>
        public RegistAccountResult() : base() { }
    }
}
