/*
 * Declares a client request with no fields of its own; its class tag alone identifies it, and
 * Convert types a generic Message as this request.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Login
{
    [MessageClass(LoginTagId.GetUniqueCodeRequest)]
    internal class GetUniqueCodeRequest : ClientRequestMessage
    {
        /// <summary>
        /// 转换为GetUniqueCodeRequest，若无法转换，抛出异常
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        /// <exception cref="PrimitiveCastException">无法类型转换时出此异常</exception>
        public static GetUniqueCodeRequest Convert(Message message)
        {
            // Same inherited generic conversion as the other request types.
            return ConvertToMessage<GetUniqueCodeRequest>(message);
        }

        public GetUniqueCodeRequest() : base()
        {
        }
    }
}
