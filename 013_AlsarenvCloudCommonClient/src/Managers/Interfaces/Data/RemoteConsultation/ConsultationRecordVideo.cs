/*
 * Video content of a consultation record, stored through ImageModel's ImageBytes. Unlike the image
 * class, its Index is an integer. The record ID is fixed by the constructor.
 */
namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.RemoteConsultation
{
    public class ConsultationRecordVideo : ImageModel
    {
        public string ConsultationRecordId { get; }

        /// <summary>
        /// 序号,对应http链接序号
        /// </summary>
        public int Index { get; set; }

        /// <summary>
        /// 视频上传人姓名
        /// </summary>
        public string UserName { get; set; }

        public ConsultationRecordVideo(string id, byte[] bytes, string consultationRecordId, string userName)
        {
            Id = id;
            ImageBytes = bytes;
            ConsultationRecordId = consultationRecordId;
            UserName = userName;
        }
    }
}
