/*
 * Pairs a description text with its type; DetectedObjectInfo fills it from message descriptions.
 */
namespace Alsaren.vCloud.Protocol.Infrastructures.CommonClass
{
    public class AIDiagnosisDescriptionInfo
    {
        public EnumDescriptionType DescriptionType { get; set; }
        public string Description { get; set; }
    }
}
