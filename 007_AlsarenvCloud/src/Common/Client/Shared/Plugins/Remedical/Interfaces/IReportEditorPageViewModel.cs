/*
 * Report editor page view model that adds Preview, which takes an untyped argument.
 */
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.IUS.Common.Client.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.Remedical.Interfaces
{
    public interface IReportEditorPageViewModel : IPageViewModel
    {
        void Preview(object o);
    }
}
