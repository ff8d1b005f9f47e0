/*
 * Returns a RecoverPasswordStatus for a password recovery request, which Convert reads from a
 * dictionary message.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.RegisterAccount
{
    /// <summary>
    /// Internal reply type whose single status member uses the RecoverPasswordStatus tag.
    /// </summary>
    [MessageClass(RegisterAccountTagId.RecoverPasswordResult)]
    internal class RecoverPasswordResult : DictionaryMessage
    {
        /// <summary>
        ///     找回密码请求的状态
        /// </summary>
        [MessageMember(RegisterAccountTagId.RecoverPasswordStatus)]
        public RecoverPasswordStatus RecoverPasswordStatus { get; set; }

        /// <summary>
        /// 转换为RecoverPasswordResult，若无法转换，则抛出异常
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public static RecoverPasswordResult Convert(Message message)
        {
            return ConvertToMessage<RecoverPasswordResult>(message);
        }

        /// <summary>
        /// Parameterless constructor that delegates straight to the base.
        /// </summary>
        public RecoverPasswordResult() : base() { }
    }
}
