/*
 * Backs the icon for one exam's carotid 3D model: it tracks whether the exam has both its model
 * and surface file tokens, and opens the carotid display page once it does. At construction it
 * reads existing tokens or fetches them from the carotid manager, then follows the manager's
 * CarotidTokenInfosUpdated event until disposed. The Open3D button is shown only when the current
 * account has the AIDiagnosis feature, and both the button and a double click work only when the
 * status is Converted. Opening reuses or creates the display page view model, shows the page, then
 * starts downloading both files.
 */
using Alsaren.vCloud.Common.Client.Common.Commands;
using System;
using System.Linq;
using System.Windows.Input;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Carotid;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Page;
using Alsaren.vCloud.Common.Client.Plugins.Remedical.ViewModels;

namespace Alsaren.vCloud.Common.Client.Plugins.Remedical.ViewModels.Carotid3D
{
    public class Carotid3DIconViewModel : ViewModel
    {
        #region Filed

        private readonly ExamData _examData;
        private readonly ICarotidManager _carotidManager;
        private readonly IAccountManager _accountManager;

        #endregion

        #region Property

        public Carotid3DConvertStates ConvertStatus { get; private set; }

        public ButtonCommand Open3DCommand { get; }

        public ICommand DoubleClickCommand { get; }

        #endregion

        public Carotid3DIconViewModel(ExamData examData)
        {
            _examData = examData;
            _carotidManager = AppManager.Instance.GetManager<ICarotidManager>();
            // The command must exist before InitCarotid3DIconState runs, because that method sets
            // its visibility; _accountManager is likewise assigned before the call.
            Open3DCommand = new ButtonCommand(OnExecute3DOpen,
                "Open3D",
                CanOpen3D)
            {
                IsVisible = false
            };
            _accountManager = AppManager.Instance.GetManager<IAccountManager>();
            InitCarotid3DIconState();
            DoubleClickCommand = new RelayCommand(OnExecuteDoubleClickImage);
            _carotidManager.CarotidTokenInfosUpdated += On3DModelsUpdated;
            IsVisible = false;
        }

        #region InitState

        private void InitCarotid3DIconState()
        {
            // Without carotid info the command stays hidden and ConvertStatus keeps its default,
            // so neither opening path is enabled.
            if (_examData.CarotidInfo == null)
                return;

            Open3DCommand.IsVisible = _accountManager.CurrentAccountDetail.Features
                                          .FirstOrDefault(f => f.Name == "AIDiagnosis") != null;

            if (Is3DConverted())
            {
                ConvertStatus = Carotid3DConvertStates.Converted;
                return;
            }
            // Reached only when the exam's own tokens are incomplete; a null result leaves the
            // status unconverted. No property-change notification is raised here, and this method
            // is called only from the constructor.
            var convertInfo = _carotidManager.GetCarotid3DTokens(_examData.Id);

            if (convertInfo != null)
            {
                _examData.CarotidInfo.Carotid3DTokens = convertInfo;

                if (Is3DConverted())
                    ConvertStatus = Carotid3DConvertStates.Converted;
            }
        }

        #endregion

        #region Methods

        private void OnExecuteDoubleClickImage(object parameter)
        {
            if (!CanOpen3D(parameter)) return;
            OnExecute3DOpen(parameter);
        }

        private void UpdateConvertStatus(Carotid3DTokensInfo carotid3DTokensInfo)
        {
            Open3DCommand.IsVisible = _accountManager.CurrentAccountDetail.Features
                                          .FirstOrDefault(f => f.Name == "AIDiagnosis") != null;

            if (_examData.CarotidInfo == null)
                return;
            _examData.CarotidInfo.Carotid3DTokens = carotid3DTokensInfo;

            // The status only ever moves to Converted here; incomplete tokens leave the previous
            // status as it is.
            if (Is3DConverted())
            {
                ConvertStatus = Carotid3DConvertStates.Converted;
                OnPropertyChanged(nameof(ConvertStatus));
            }
        }

        protected override void DoDispose()
        {
            _carotidManager.CarotidTokenInfosUpdated -= On3DModelsUpdated;
        }

        private void On3DModelsUpdated(
            object sender,
            global::System.Collections.Generic.IEnumerable<Carotid3DTokensInfo> e)
        {
            // Only the first entry whose Id matches this exam is applied; entries for other exams
            // in the batch are ignored.
            var updateCarotidInfo = e.FirstOrDefault(m => m.Id == _examData.Id);
            if (updateCarotidInfo != null)
            {
                UpdateConvertStatus(updateCarotidInfo);
            }
        }

        private bool CanOpen3D(object o)
        {
            return ConvertStatus == Carotid3DConvertStates.Converted;
        }

        private bool Is3DConverted()
        {
            // Both tokens must be non-blank; CarotidInfo itself is dereferenced without a check,
            // so callers test it for null first.
            if (string.IsNullOrWhiteSpace(_examData.CarotidInfo.Carotid3DTokens?.MdlFileToken))
                return false;
            if (string.IsNullOrWhiteSpace(_examData.CarotidInfo.Carotid3DTokens?.SurfaceFileToken))
                return false;

            return true;
        }

        private async void OnExecute3DOpen(object parameter)
        {
            var uiManager = AppManager.Instance.GetManager<IUIManager>();
            var viewModel = uiManager.GetPageViewModel<ICarotidDisplayPageViewModel>();
            var examDatasViewModel = CreateExamDatasViewModel(parameter);
            if (viewModel != null)
            {
                viewModel.ChangeExamDatasViewModel(examDatasViewModel);
            }
            else
            {
                viewModel = new CarotidDisplayPageViewModel(examDatasViewModel);
            }
            // Downloads start only after the page has been shown, using the two tokens that made
            // the status Converted.
            await uiManager.ShowPageAsync<ICarotidDisplayPageViewModel>(viewModel);
            var tokens = _examData.CarotidInfo.Carotid3DTokens;
            _carotidManager.DownloadFiles(_examData, tokens.SurfaceFileToken, tokens.MdlFileToken);
        }

        private ExamDatasViewModel CreateExamDatasViewModel(object parameter)
        {
            var example = new ExamDatasViewModel(this);
            // From a collection of groups, this collects the exam data of every top-level group,
            // followed by that of their direct child groups; deeper nesting is not visited. Any
            // other parameter leaves the list uninitialized, and only the selected exam is set.
            if (parameter is global::System.Collections.ObjectModel.ObservableCollection<ExamDataGroupViewModel> exampleGroups)
            {
                var datas = exampleGroups.SelectMany(g => g.ExamDatas).Select(v => v.Model).ToList();
                datas.AddRange(exampleGroups.SelectMany(g => g.ChildGroups.SelectMany(x => x.ExamDatas))
                    .Select(v => v.Model));
                example.InitializeDatas(datas);
            }

            example.SetSelectedExamData(_examData);
            return example;
        }

        #endregion
    }
}
