/*
 * Describes one report image by name, exam data id and ImageType. ReportInfoMessage lists these in
 * Images and also uses one for DigitalSignature.
 */
using Alsaren.IUS.Common.Interfaces;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Report
{
    /// <summary>
    /// The ReportImageInfo class tag is also the item tag of ReportInfoMessage.Images and the
    /// member tag of its DigitalSignature.
    /// </summary>
    [MessageClass(ReportTagId.ReportImageInfo)]
    public class ReportImageInfoMessage : DictionaryMessage
    {
        /// <summary>
        ///     图像名
        /// </summary>
        [MessageMember(ReportTagId.ImageName)]
        public string Name { get; set; }

        /// <summary>
        ///     图像的检查项数据ID
        /// </summary>
        [MessageMember(ReportTagId.ExamDataId)]
        public string ExamDataId { get; set; }

        /// <summary>
        ///     图片类型
        /// </summary>
        [MessageMember(ReportTagId.ImageType)]
        public ImageType Type { get; set; }

        /// <summary>
        /// 转换为ReportImageInfoMessage，若无法转换，抛出异常
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        /// <exception cref="PrimitiveCastException">无法类型转换时出此异常</exception>
        public static ReportImageInfoMessage Convert(Message message)
        {
            // Inherited generic conversion bound to this type.
            return ConvertToMessage<ReportImageInfoMessage>(message);
        }

        public ReportImageInfoMessage() : base()
        {
        }
    }
}
