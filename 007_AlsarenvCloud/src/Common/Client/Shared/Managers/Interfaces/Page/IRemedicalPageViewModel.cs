/*
 * Page view model that exposes the selected exam record, read-only to callers.
 */
using Alsaren.IUS.Common.Client;
using Alsaren.IUS.Common.Client.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Remedical.ViewModels;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Page
{
    public interface IRemedicalPageViewModel : IPageViewModel
    {
        ExamRecordViewModel SelectedExamRecord { get; }
    }
}
