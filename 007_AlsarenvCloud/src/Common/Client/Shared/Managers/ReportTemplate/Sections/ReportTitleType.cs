/*
 * Parts of a report title section: title, subtitle, other words and logo.
 */
namespace Alsaren.vCloud.Common.Client.Managers.ReportTemplate.Sections
{
    public enum ReportTitleType
    {
        Title,
        SubTitle,
        OtherWords,
        Logo
    }
}
