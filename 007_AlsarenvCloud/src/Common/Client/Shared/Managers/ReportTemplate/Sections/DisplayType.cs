/*
 * Whether report content is shown as text, as an image, or mixed.
 */
namespace Alsaren.vCloud.Common.Client.Managers.ReportTemplate.Sections
{
    public enum DisplayType
    {
        Text,   
        Image,
        Mixed,
    }
}
