/*
 * Style properties a template section can set: font attributes plus the Horization and Vertical
 * settings.
 */
namespace Alsaren.vCloud.Common.Client.Managers.ReportTemplate.Sections
{
    public enum StyleTyle
    {
        FontFamily,

        FontSize,

        FontStyle,

        FontWeight,

        FontColor,

        Horization,

        Vertical
    }
}
