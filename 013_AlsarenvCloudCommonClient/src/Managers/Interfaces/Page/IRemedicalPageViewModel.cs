using Alsaren.IUS.Common.Client.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Remedical.ViewModels;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Page
{
    /// <summary>
    /// 诊治中心页面ViewModel
    /// </summary>
    public interface IRemedicalPageViewModel : IPageViewModel
    {

        /// <summary>
        /// 选中的检查记录
        /// </summary>
        ExamRecordViewModel SelectedExamRecord { get; }
    }
}
