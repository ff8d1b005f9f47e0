/*
 * Names one report template; it carries nothing besides the name.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Report
{
    public class TemplateInfo
    {
        public string Name { get; set; }
    }
}
