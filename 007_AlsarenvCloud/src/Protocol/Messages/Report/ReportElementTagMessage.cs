/*
 * Holds a report element's id and name, the label half of a ReportElementMessage, and is converted
 * from a generic Message by the inherited typed converter.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Report
{
    /// <summary>
    /// Its class tag is the same ReportElementTag id that ReportElementMessage probes when filling
    /// ElementTag.
    /// </summary>
    [MessageClass(ReportTagId.ReportElementTag)]
    public class ReportElementTagMessage : DictionaryMessage
    {
        /// <summary>
        ///     详细信息ID
        /// </summary>
        [MessageMember(ReportTagId.ElementTagId)]
        public string Id { get; set; }

        /// <summary>
        ///     详细信息名称
        /// </summary>
        [MessageMember(ReportTagId.ElementTagName)]
        public string Name { get; set; }

        /// <summary>
        /// 转换为ReportElementTagMessage，若无法转换，抛出异常
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        /// <exception cref="PrimitiveCastException">无法类型转换时出此异常</exception>
        public static ReportElementTagMessage Convert(Message message)
        {
            // Throws on failure rather than returning null, unlike ReportElementMessage.Convert.
            return ConvertToMessage<ReportElementTagMessage>(message);
        }

        public ReportElementTagMessage() : base()
        {
        }
    }
}
