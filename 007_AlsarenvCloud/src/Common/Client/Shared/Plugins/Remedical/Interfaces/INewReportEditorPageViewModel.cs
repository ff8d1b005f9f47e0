/*
 * A disposable report editor page view model with a settable opened flag.
 */
using Alsaren.IUS.Common.Client.Interfaces;
using System;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Remedical.Interfaces
{
    public interface INewReportEditorPageViewModel : IPageViewModel, IViewModel, IDisposable
    {
        bool IsOpened { get; set; }
    }
}
