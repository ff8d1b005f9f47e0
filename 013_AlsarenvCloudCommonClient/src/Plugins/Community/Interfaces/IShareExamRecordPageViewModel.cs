using Alsaren.IUS.Common.Client.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.Community.Interfaces
{
    /// <summary>
    /// Contract of the view model ExamRecordInfoViewModel.
    /// </summary>
    public interface IShareExamRecordPageViewModel : IPageViewModel
    {
    }
}
