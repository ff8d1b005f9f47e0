/*
 * Returns the status of a verify-code check as a RegistAccountStatus, the same enum and tag that
 * RegistAccountResult uses.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.RegisterAccount
{
    /// <summary>
    /// Because the status tag matches RegistAccountResult, only the class tag tells these two
    /// replies apart.
    /// </summary>
    [MessageClass(RegisterAccountTagId.CheckVerifyCodeResult)]
    internal class CheckVerifyCodeResult : DictionaryMessage
    {
        /// <summary>
        ///     检查验证码结果
        /// </summary>
        [MessageMember(RegisterAccountTagId.RegistAccountStatus)]
        public RegistAccountStatus RegistAccountStatus { get; set; }

        /// <summary>
        /// 转换为CheckVerifyCodeResult，若无法转换，则抛出异常
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public static CheckVerifyCodeResult Convert(Message message)
        {
            // Delegates to the inherited generic converter.
            return ConvertToMessage<CheckVerifyCodeResult>(message);
        }

        public CheckVerifyCodeResult() : base()
        {
        }
    }
}
