/*
 * Report editor page model that exposes a settable opened flag.
 */
using Alsaren.IUS.Common.Client.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.Remedical.Interfaces
{
    public interface INewReportEditorPageViewModel : IPageViewModel
    {
        bool IsOpened { get; set; }
    }
}
