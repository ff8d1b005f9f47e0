using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Remedical.Interfaces
{
    /// <summary>
    /// A report editor page view model that can preview an object.
    /// </summary>
    public interface IReportEditorPageViewModel : IPageViewModel
    {
        void Preview(object o);
    }
}
