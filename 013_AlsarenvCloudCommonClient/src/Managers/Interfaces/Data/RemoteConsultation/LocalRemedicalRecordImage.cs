/*
 * Local image of a consultation record. It is like ConsultationRecordImage but has no user name,
 * and its record ID can only be set in the constructor.
 */
namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.RemoteConsultation
{
    public class LocalRemedicalRecordImage : ImageModel
    {
        public string ConsultationRecordId { get; }

        /// <summary>
        /// 序号,对应http图片链接序号
        /// </summary>
        public string Index { get; set; }

        public bool IsVideo { get; set; }


        public LocalRemedicalRecordImage(string id, byte[] imageBytes, string consultationRecordId)
        {
            Id = id;
            ImageBytes = imageBytes;
            ConsultationRecordId = consultationRecordId;
        }
    }
}
