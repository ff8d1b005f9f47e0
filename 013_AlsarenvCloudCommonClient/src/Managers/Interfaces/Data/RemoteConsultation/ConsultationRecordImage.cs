/*
 * Image of a consultation record, tied to that record and to the uploading user's name. The record
 * ID can only be set through the constructor, and Index and IsVideo keep their defaults until they
 * are assigned.
 */
namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.RemoteConsultation
{
    public class ConsultationRecordImage : ImageModel
    {
        public string ConsultationRecordId { get; }

        /// <summary>
        /// 序号,对应http图片链接序号
        /// </summary>
        public string Index { get; set; }

        public bool IsVideo { get; set; }

        public string UserName { get; set; }

        public ConsultationRecordImage(string id, byte[] imageBytes, string consultationRecordId, string userName)
        {
            Id = id;
            ImageBytes = imageBytes;
            ConsultationRecordId = consultationRecordId;
            UserName = userName;
        }
    }
}
