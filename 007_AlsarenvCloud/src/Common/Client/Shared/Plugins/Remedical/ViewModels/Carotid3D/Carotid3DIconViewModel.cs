/*
 * Tracks whether one exam's carotid 3D conversion is complete and offers commands that open the
 * carotid display page for it. The constructor creates Open3DCommand hidden, then shows it only if
 * the exam has CarotidInfo. It marks the exam Converted when both the model and surface tokens are
 * present, falling back to tokens cached by the carotid manager. A subscription to
 * CarotidTokenInfosUpdated applies later tokens for this exam's Id and is removed in DoDispose.
 * Opening reuses or creates the display page view model, shows the page, then asks the manager to
 * download the surface and model files.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Common.Commands;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Carotid;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Remedical.Managers;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Remedical.ViewModels.BgBottomArea;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Remedical.ViewModels.Carotid3D
{
    public class Carotid3DIconViewModel : ViewModel
    {
        private readonly ExamData _examData;
        private readonly ICarotidManager _carotidManager;

        /// <summary>
        /// This code only ever sets it to Converted; nothing here resets it.
        /// </summary>
        public Carotid3DConvertStates ConvertStatus { get; private set; }

        public ButtonCommand Open3DCommand { get; }

        public ICommand DoubleClickCommand { get; }

        public Carotid3DIconViewModel(ExamData examData)
        {
            _examData = examData;

            _carotidManager = AppManager.Instance.GetManager<ICarotidManager>();
            // Must exist before InitCarotid3DIconState, which sets its IsVisible. Execution is
            // gated by CanOpen3D, that is, by Converted status.
            Open3DCommand = new ButtonCommand(OnExecute3DOpen, "Open3D", CanOpen3D)
            {
                IsVisible = false
            };
            InitCarotid3DIconState();
            DoubleClickCommand = new RelayCommand(OnExecuteDoubleClickImage);

            _carotidManager.CarotidTokenInfosUpdated += On3DModelsUpdated;
        }

        private void InitCarotid3DIconState()
        {
            // Exams without CarotidInfo keep the command hidden and the status unchanged.
            if (_examData.CarotidInfo == null)
                return;

            Open3DCommand.IsVisible = true;

            if (Is3DConverted())
            {
                ConvertStatus = Carotid3DConvertStates.Converted;
                return;
            }

            // Tokens already on the exam take precedence. Otherwise cached tokens are copied onto
            // the exam, and the status becomes Converted only if they carry both file tokens.
            var oldCarotidTokens = _carotidManager.GetCarotid3DTokens(_examData.Id);
            if (oldCarotidTokens == null)
                return;

            _examData.CarotidInfo.Carotid3DTokens = oldCarotidTokens;
            if (Is3DConverted())
                ConvertStatus = Carotid3DConvertStates.Converted;
        }

        private void OnExecuteDoubleClickImage(object parameter)
        {
            // This path calls OnExecute3DOpen directly rather than through Open3DCommand, so it
            // repeats the CanOpen3D check itself.
            if (!CanOpen3D(parameter)) return;
            OnExecute3DOpen(parameter);
        }

        private void UpdateConvertStatus(Carotid3DTokensInfo carotid3DTokensInfo)
        {
            // Any matching update makes the command visible, even before the CarotidInfo null
            // check. PropertyChanged is raised here because a view may already be bound, unlike
            // during construction.
            Open3DCommand.IsVisible = true;
            if (_examData.CarotidInfo == null) return;

            _examData.CarotidInfo.Carotid3DTokens = carotid3DTokensInfo;
            if (Is3DConverted())
            {
                ConvertStatus = Carotid3DConvertStates.Converted;
                OnPropertyChanged("ConvertStatus");
            }
        }

        protected override void DoDispose()
        {
            _carotidManager.CarotidTokenInfosUpdated -= On3DModelsUpdated;
        }

        private void On3DModelsUpdated(object sender, IEnumerable<Carotid3DTokensInfo> e)
        {
            // Only the first entry whose Id matches this exam is applied; entries for other exams
            // are ignored.
            var tokens = e.FirstOrDefault(m => m.Id == _examData.Id);
            if (tokens != null) UpdateConvertStatus(tokens);
        }

        private bool CanOpen3D(object o)
        {
            return ConvertStatus == Carotid3DConvertStates.Converted;
        }

        private bool Is3DConverted()
        {
            // Both tokens must be non-blank; for example MdlFileToken "m1" with SurfaceFileToken "
            // " gives false. The ?. covers missing tokens, but CarotidInfo itself must be
            // non-null, which both callers check first.
            return !string.IsNullOrWhiteSpace(_examData.CarotidInfo.Carotid3DTokens?.MdlFileToken) &&
                   !string.IsNullOrWhiteSpace(_examData.CarotidInfo.Carotid3DTokens?.SurfaceFileToken);
        }

        private async void OnExecute3DOpen(object parameter)
        {
            var uiManager = AppManager.Instance.GetManager<IUIManager>();
            var viewModel = uiManager.GetPageViewModel<Managers.Interfaces.Page.ICarotidDisplayPageViewModel>();
            var examDatasViewModel = CreateExamDatasViewModel(parameter);

            // An existing page view model is reused by swapping in the new exam list; otherwise a
            // new one is created.
            if (viewModel != null)
            {
                viewModel.ChangeExamDatasViewModel(examDatasViewModel);
            }
            else
            {
                viewModel = new CarotidDisplayPageViewModel(examDatasViewModel);                
            }

            await uiManager.ShowPageAsync<Managers.Interfaces.Page.ICarotidDisplayPageViewModel>(viewModel, true, false, null);
            // Downloads start only after the page has been shown. Converted status implies both
            // tokens read here are non-blank.
            var carotid3DTokensInfo = _examData.CarotidInfo.Carotid3DTokens;
            _carotidManager.DownloadFiles(_examData,carotid3DTokensInfo.SurfaceFileToken, carotid3DTokensInfo.MdlFileToken);
        }

        private ExamDatasViewModel CreateExamDatasViewModel(object parameter)
        {         
            var examDatasViewModel = new ExamDatasViewModel();
            var examDataGroups = parameter as ObservableCollection<ExamDataGroupViewModel>;
            // A parameter of any other type, or null, leaves the list uninitialized and only sets
            // the selection.
            if (examDataGroups != null)
            {
                var examDatas = examDataGroups.SelectMany(g => g.ExamDatas).Select(v => v.Model).ToList();
                // Top-level group data come first, then data from each group's direct child
                // groups. For example, groups holding 3 and 1 items plus one child group holding 2
                // give 6 models in that order.
                examDatas.AddRange(examDataGroups.SelectMany(g => g.ChildGroups.SelectMany(x => x.ExamDatas)).Select(v => v.Model).ToList());
                examDatasViewModel.InitializeDatas(examDatas);
            }
            examDatasViewModel.SetSelectedExamData(_examData);
            return examDatasViewModel;
        }
    }
}
