/*
 * Result message with no fields; its class tag is its only content. Convert turns a received
 * generic Message into this type through the base helper.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.API
{
    [MessageClass(APITagId.ExamNotExistResult)]
    class ExamNotExistResult : DictionaryMessage
    {
        ///<summary>
        ///转换消息。
        ///</summary>
        ///<param name="message">消息。</param>
        ///<returns>检查不存在消息。</returns>
        public static ExamNotExistResult Convert(Message message)
        {
            return ConvertToMessage<ExamNotExistResult>(message);
        }
    }
}
