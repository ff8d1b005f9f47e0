/*
 * Image bytes attached to a consultation record, with an Index taken from the last two characters
 * of the Id.
 */
using Alsaren.IUS.Common.Utilities;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.RemoteConsultation
{
    public class ConsultationRecordImage : ImageModel
    {
        public string ConsultationRecordId { get; }

        public string Index { get; set; }

        public ConsultationRecordImage(string id, byte[] imageBytes, string consultationRecordId)
        {
            Id = id;
            ImageBytes = imageBytes;
            ConsultationRecordId = consultationRecordId;
            // Id "img07" gives Index "07"; an Id of two characters or fewer leaves Index null.
            if (!string.IsNullOrEmpty(Id) && Id.Length > 2)
            {
                Index = Id.Substring(Id.Length - 2);
            }
        }
    }
}
