/*
 * Carries account info and a password for question-based password recovery as a client request;
 * Convert types a generic Message as this request.
 */
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Protocol.Messages.RegisterAccount
{
    /// <summary>
    /// Holds only AccountInfo and Password. The class tag separates it from RecoverPasswordRequest,
    /// which reuses both tags and adds a verify code and a category.
    /// </summary>
    [MessageClass(RegisterAccountTagId.RecoverPasswordByQuestionRequest)]
    internal class RecoverPasswordByQuestionRequest : ClientRequestMessage
    {
        /// <summary>
        ///     账号信息
        /// </summary>
        [MessageMember(RegisterAccountTagId.AccountInfo)]
        public string AccountInfo { get; set; }

        /// <summary>
        ///     密码
        /// </summary>
        [MessageMember(RegisterAccountTagId.Password)]
        public string Password { get; set; }

        /// <summary>
        /// 转换为RecoverPasswordByQuestionRequest，若无法转换，抛出异常
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        /// <exception cref="PrimitiveCastException">无法类型转换时出此异常</exception>
        public static RecoverPasswordByQuestionRequest Convert(Message message)
        {
            return ConvertToMessage<RecoverPasswordByQuestionRequest>(message);
        }

        public RecoverPasswordByQuestionRequest() : base()
        {
        }
    }
}
