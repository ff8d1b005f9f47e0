using System;
using Alsaren.IUS.Common.Client.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Remedical.ViewModels;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Page
{
    /// <summary>
    /// 颈动脉展示页ViewModel
    /// </summary>
    public interface ICarotidDisplayPageViewModel : IPageViewModel
    {
        /// <summary>
        /// 检查列表ViewModel
        /// </summary>
        ExamDatasViewModel ExamDatasViewModel { get; }

        /// <summary>
        /// 改变检查列表数据
        /// </summary>
        /// <param name="examDatasViewModel"></param>
        void ChangeExamDatasViewModel(ExamDatasViewModel examDatasViewModel);

        /// <summary>
        /// 创建3D展示栏ViewModel
        /// </summary>
        /// <param name="creator"></param>
        void CreateDisplayPanelViewModel(Func<ICarotid3DDisplayPanelViewModel> creator);
    }
}
