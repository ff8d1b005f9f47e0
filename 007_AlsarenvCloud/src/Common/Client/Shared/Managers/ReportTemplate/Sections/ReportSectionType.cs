/*
 * Kinds of report template sections, from title and patient info through images and worksheet to
 * digital signature.
 */
namespace Alsaren.vCloud.Common.Client.Managers.ReportTemplate.Sections
{
    public enum ReportSectionType
    {
        ReportTitle,
        PatientInfo,
        Image, 
        OBGraph,
        Worksheet,
        Description, 
        Summary, 
        UserDefined,
        DigitalSignature
    }
}
