/*
 * Internal carotid display page view model: it holds an exam data view model that can be swapped
 * out, and builds its 3D display panel from a factory the caller passes in; it is IDisposable.
 */
using System;
using Alsaren.IUS.Common.Client.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Remedical.ViewModels;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Page
{
    internal interface ICarotidDisplayPageViewModel : IPageViewModel, IDisposable
    {
        ExamDatasViewModel ExamDatasViewModel { get; }
        void ChangeExamDatasViewModel(ExamDatasViewModel examDatasViewModel);
        void CreateDisplayPanelViewModel(Func<ICarotid3DDisplayPanelViewModel> creator);
    }
}
