/*
 * Page view model for the carotid 3D display. It holds an exam-list view model, which callers can
 * replace when the page is reused, and a display panel built by a caller-supplied factory. On
 * close it clears the carotid manager's current selected exam before running the base close logic.
 */
using System;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Page;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Remedical.ViewModels.BgBottomArea;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Remedical.ViewModels.Carotid3D
{
    public class CarotidDisplayPageViewModel : BasePageViewModel, ICarotidDisplayPageViewModel
    {
        private readonly ICarotidManager _carotidManager;

        public ExamDatasViewModel ExamDatasViewModel { get; private set; }
        public ICarotid3DDisplayPanelViewModel DisplayPanel { get; private set; }

        public CarotidDisplayPageViewModel(ExamDatasViewModel datasViewModel)
        {
            ExamDatasViewModel = datasViewModel;
            _carotidManager = AppManager.Instance.GetManager<ICarotidManager>();
        }

        public void ChangeExamDatasViewModel(ExamDatasViewModel examDatasViewModel)
        {
            ExamDatasViewModel = examDatasViewModel;
            OnPropertyChanged("ExamDatasViewModel");
        }

        public void CreateDisplayPanelViewModel(Func<ICarotid3DDisplayPanelViewModel> creator)
        {
            // Each call runs the factory and replaces the previous panel, then notifies bindings.
            DisplayPanel = creator();
            OnPropertyChanged("DisplayPanel");
        }

        protected override void OnExecuteClose(object o)
        {
            // The selection is cleared before the base close runs.
            _carotidManager.ClearCurrentSelectedExamData();
            base.OnExecuteClose(o);
        }
    }
}
