/*
 * Video file content attached to a consultation record, with bytes, file extension and an index
 * that can be set after creation.
 */
using Alsaren.IUS.Common.Interfaces;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.RemoteConsultation
{
    public class ConsultationRecordVideo : IFileStorage
    {
        public string ConsultationRecordId { get; }

        public string Id { get; }

        public byte[] ImageBytes { get; set; }

        public string FileExtension { get; set; }

        public int Index { get; set; }

        public ConsultationRecordVideo(string id, byte[] bytes, string consultationRecordId)
        {
            Id = id;
            ImageBytes = bytes;
            ConsultationRecordId = consultationRecordId;
        }
    }
}
