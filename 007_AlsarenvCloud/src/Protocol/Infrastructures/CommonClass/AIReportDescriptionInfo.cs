/*
 * Holds a description and a summary text, set once in the constructor and exposed through get-only
 * properties.
 */
namespace Alsaren.vCloud.Protocol.Infrastructures.CommonClass
{
    public class AIReportDescriptionInfo
    {
        public AIReportDescriptionInfo(string description, string summary)
        {
            Description = description;
            Summary = summary;
        }
        public string Description { get; }
        public string Summary { get; }
    }
}
