/*
 * Page view model for the carotid 3D display, holding the exam list view model it was opened with
 * and a display panel produced on request. Both properties can be replaced later, and each
 * replacement raises a property change so bound views refresh.
 */
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Page;
using Alsaren.vCloud.Common.Client.Plugins.Remedical.ViewModels;
using System;

namespace Alsaren.vCloud.Common.Client.Plugins.Remedical.ViewModels.Carotid3D
{
    public class CarotidDisplayPageViewModel : BasePageViewModel, ICarotidDisplayPageViewModel
    {
        #region Field

        private readonly ICarotidManager _carotidManager;
        #endregion

        #region Public Properties

        public ExamDatasViewModel ExamDatasViewModel { get; private set; }

        public ICarotid3DDisplayPanelViewModel DisplayPanel { get; private set; }

        #endregion Public Properties

        #region Constructors

        public CarotidDisplayPageViewModel(
            ExamDatasViewModel datasViewModel)
        {
            ExamDatasViewModel = datasViewModel;
            _carotidManager = AppManager.Instance.GetManager<ICarotidManager>();
        }

        #endregion Constructors

        #region Methods

        public void ChangeExamDatasViewModel(ExamDatasViewModel examDatasViewModel)
        {
            ExamDatasViewModel = examDatasViewModel;
            OnPropertyChanged(nameof(ExamDatasViewModel));
        }

        public void CreateDisplayPanelViewModel(
            Func<ICarotid3DDisplayPanelViewModel> creator)
        {
            // The panel is built by the supplied factory, so this class depends on no concrete
            // panel type.
            DisplayPanel = creator();
            OnPropertyChanged(nameof(DisplayPanel));
        }
        protected override void OnExecuteClose(object o)
        {
            // Clears the carotid manager's current selected exam before the base close logic runs.
            _carotidManager.ClearCurrentSelectedExamData();
            base.OnExecuteClose(o);
        }
        #endregion Methods
    }
}
