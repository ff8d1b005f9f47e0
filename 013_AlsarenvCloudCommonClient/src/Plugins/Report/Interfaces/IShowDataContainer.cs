/*
 * Container contract with a single settable image title string.
 */
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Report;

namespace Alsaren.vCloud.Common.Client.Plugins.Report.Interfaces
{
    public interface IShowDataContainer
    {
        string ImageTitle { get; set; }
    }
}
