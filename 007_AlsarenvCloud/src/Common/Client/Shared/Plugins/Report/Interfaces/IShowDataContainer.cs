/*
 * Anything that carries a settable image title for display.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Report.Interfaces
{
    public interface IShowDataContainer
    {
        string ImageTitle { get; set; }
    }
}
