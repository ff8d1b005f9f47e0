/*
 * Result message with no fields, defined only by its PatientNotExistResult class tag. Convert maps
 * a received Message onto it through the base helper.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.API
{
    [MessageClass(APITagId.PatientNotExistResult)]
    class PatientNotExistResult : DictionaryMessage
    {
        ///<summary>
        ///转换消息。
        ///</summary>
        ///<param name="message">消息。</param>
        ///<returns>患者不存在消息。</returns>
        public static PatientNotExistResult Convert(Message message)
        {
            return ConvertToMessage<PatientNotExistResult>(message);
        }
    }

}
