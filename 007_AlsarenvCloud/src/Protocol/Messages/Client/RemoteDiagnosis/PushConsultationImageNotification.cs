/*
 * Carries a consultation image as raw bytes, together with the consultation record id, an image id
 * and a string image type. Its fields and tags match the first four of
 * SendConsultationImageRequest, which adds only ReportEditorId, and both derive from
 * ClientRequestMessage. ImageType is a free string, so the byte format is whatever both ends agree
 * on.
 */
using System;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.Common;

namespace Alsaren.vCloud.Protocol.Messages.Client.RemoteDiagnosis
{
    /// <summary>
    /// 推送会诊图像通知
    /// </summary>
    [MessageClass(RemoteDiagnosisTagsId.PushConsultationImageNotification)]
    public class PushConsultationImageNotification : ClientRequestMessage
    {
        #region Members

        /// <summary>
        /// 会诊记录ID
        /// </summary>
        [MessageMember(RemoteDiagnosisTagsId.ConsultationRecordId)]
        public string ConsultationRecordId { get; set; }

        /// <summary>
        /// 图像数据ID
        /// </summary>
        [MessageMember(RemoteDiagnosisTagsId.ImageId)]
        public string ImageId { get; set; }

        /// <summary>
        /// 图像类型
        /// </summary>
        [MessageMember(RemoteDiagnosisTagsId.ImageType)]
        public string ImageType { get; set; }

        /// <summary>
        /// 图像
        /// </summary>
        [MessageMember(RemoteDiagnosisTagsId.ImageData)]
        public byte[] ImageData { get; set; }
        #endregion

        #region Methods

        /// <summary>
        /// Delegates to ConvertToMessage with this class as the target.
        /// </summary>
        public static PushConsultationImageNotification Convert(Message message)
        {
            return ConvertToMessage<PushConsultationImageNotification>(message);
        }

        #endregion
    }
}
