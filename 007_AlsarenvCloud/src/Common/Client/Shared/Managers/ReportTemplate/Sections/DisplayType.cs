namespace Alsaren.vCloud.Common.Client.Shared.Managers.ReportTemplate.Sections
{
    /// <summary>
    /// What a report section displays.
    /// </summary>
    public enum DisplayType
    {
        Text,   
        Image,
        Mixed,
    }
}
