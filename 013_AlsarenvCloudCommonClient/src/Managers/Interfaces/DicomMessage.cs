/*
 * Status code wrapping a DicomContent that says whether a DICOM service is used and on which port.
 */
namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    public class DicomMessage
    {
        public int Status { get; set; }

        public DicomContent Content { get; set; }
    }

    public class DicomContent
    {
        public bool UseDicomService { get; set; }

        public int DicomPort { get; set; }
    }
}
