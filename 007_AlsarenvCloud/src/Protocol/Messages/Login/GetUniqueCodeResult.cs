/*
 * Carries a single string field under the UniqueCode tag, which is read back from a dictionary
 * message through Convert.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Login
{
    /// <summary>
    /// A plain DictionaryMessage, unlike GetUniqueCodeRequest, which is a ClientRequestMessage.
    /// </summary>
    [MessageClass(LoginTagId.GetUniqueCodeResult)]
    internal class GetUniqueCodeResult : DictionaryMessage
    {
        /// <summary>
        ///     随机码
        /// </summary>
        [MessageMember(LoginTagId.UniqueCode)]
        public string UniqueCode { get; set; }

        /// <summary>
        /// 转换为GetUniqueCodeResult，若无法转换，抛出异常
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        /// <exception cref="PrimitiveCastException">无法类型转换时出此异常</exception>
        public static GetUniqueCodeResult Convert(Message message)
        {
            // Returns the typed view built by the inherited converter.
            return ConvertToMessage<GetUniqueCodeResult>(message);
        }

        public GetUniqueCodeResult() : base()
        {
        }
    }
}
