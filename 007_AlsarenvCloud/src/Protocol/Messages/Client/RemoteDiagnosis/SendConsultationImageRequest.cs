/*
 * Sends one consultation image: the record id, an image id, a string type, the raw image bytes and
 * a report editor id. ReportEditorId is the one field beyond PushConsultationImageNotification,
 * which otherwise shares every tag. ImageData is a byte array, so the whole image travels inside
 * the message, and nothing here checks its contents against ImageType.
 */
using System;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.Common;

namespace Alsaren.vCloud.Protocol.Messages.Client.RemoteDiagnosis
{
    /// <summary>
    /// 发送会诊图像请求
    /// </summary>
    [MessageClass(RemoteDiagnosisTagsId.SendConsultationImageRequest)]
    public class SendConsultationImageRequest : ClientRequestMessage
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

        /// <summary>
        /// 锁定员ID
        /// </summary>
        [MessageMember(RemoteDiagnosisTagsId.ReportEditorId)]
        public string ReportEditorId { get; set; }
        #endregion

        #region Methods

        /// <summary>
        /// Builds this typed view from a received Message through the inherited ConvertToMessage.
        /// </summary>
        public static SendConsultationImageRequest Convert(Message message)
        {
            return ConvertToMessage<SendConsultationImageRequest>(message);
        }

        #endregion
    }
}
