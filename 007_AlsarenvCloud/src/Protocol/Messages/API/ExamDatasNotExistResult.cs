/*
 * Empty result message whose only content is its ExamDatasNotExistResult class tag; it declares no
 * tagged properties of its own.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.API
{
    [MessageClass(APITagId.ExamDatasNotExistResult)]
    class ExamDatasNotExistResult : DictionaryMessage
    {
        ///<summary>
        ///转换消息。
        ///</summary>
        ///<param name="message">消息。</param>
        ///<returns>检查数据不存在消息。</returns>
        public static ExamDatasNotExistResult Convert(Message message)
        {
            // Delegates to the shared base helper with this type as the target.
            return ConvertToMessage<ExamDatasNotExistResult>(message);
        }
    }
}
