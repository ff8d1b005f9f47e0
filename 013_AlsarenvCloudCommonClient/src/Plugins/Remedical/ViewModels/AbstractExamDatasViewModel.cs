/*
 * Base view model for a tab that lists exam data items, sorted either into one group per
 * application or into one hidden group. Items are added in the background through AddItems, and
 * every change to Groups is pushed onto the main dispatcher. A double-click, or a group's own
 * callback, opens a display page that can browse all loaded items with the chosen one selected,
 * and then asks for a display channel. The constructor subscribes to the grouping setting and to
 * the exam data manager's QC-submit event, and DoDispose removes both handlers and disposes the
 * item view models.
 */
using Alsaren.vCloud.Common.Client.Common.Commands;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Setting.ConfigModel.Parameters;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Common.ViewModels;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Page;
using Alsaren.vCloud.Protocol.Infrastructures;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using System.ComponentModel;

namespace Alsaren.vCloud.Common.Client.Plugins.Remedical.ViewModels
{
    /// <summary>
    /// Subclasses must supply the reaction to grouping-setting changes, and they can extend
    /// OnDispose.
    /// </summary>
    public abstract class AbstractExamDatasViewModel : TabItemViewModel
    {
        private bool _isGrouping;

        protected AbstractExamDatasViewModel()
            : base("LoadingExamDatas")
        {
            Groups = new ObservableCollection<ExamDataGroupViewModel>();
            UiManager = AppManager.Instance.GetManager<IUIManager>();
            PlatformManager = AppManager.Instance.GetManager<IPlatformManager>();
            ExamDataManager = AppManager.Instance.GetManager<IExamDataManager>();

            var systemManager = AppManager.Instance.GetManager<ISystemManager>();
            // The parameter may be absent. In that case grouping stays off and no ValueChanged
            // handler is attached or later removed.
            IssGroupbyApplication = systemManager.GetParameter<BoolParameter>("PreviewImagesAutoGrouping");

            if (IssGroupbyApplication != null)
            {
                IsGrouping = IssGroupbyApplication.Value;
                IssGroupbyApplication.ValueChanged += OnIsGroupbyApplicationValueChanged;
            }

            DoubleClickImageCommand = new RelayCommand(OnExecuteDoubleClickImage);
            // Removed again in DoDispose so the manager does not keep this view model alive.
            ExamDataManager.OnSubmitQCHandler += ExamDataManager_OnSubmitQCHandler;
        }

        /// <summary>
        /// Runs after a QC submission. Both properties are plain auto-properties, so the change
        /// notifications have to be raised by hand here.
        /// </summary>
        private void ExamDataManager_OnSubmitQCHandler(object sender, EventArgs e)
        {
            AverageScore = ExamDataManager.averageScore;
            OnPropertyChanged(() => AverageScore);

            IfShowAverageScore = ExamDataManager.IfShowAverageScore;
            OnPropertyChanged(() => IfShowAverageScore);
        }

        /// <summary>
        /// The base class reads the setting into IsGrouping only once, in the constructor. Later
        /// changes arrive here and are left to the subclass.
        /// </summary>
        protected abstract void OnIsGroupbyApplicationValueChanged(object sender, EventArgs eventArgs);

        protected BoolParameter IssGroupbyApplication { get; }
        protected IExamDataManager ExamDataManager { get; }
        protected IPlatformManager PlatformManager { get; }
        protected IUIManager UiManager { get; }
        public ObservableCollection<ExamDataGroupViewModel> Groups { get; }
        public ICommand DoubleClickImageCommand { get; }
        public bool IsImageDisplay { get; protected set; }

        /// <summary>
        /// Raises a notification only when the value really changes. AddItems ignores this property
        /// and reads the parameter's current value instead.
        /// </summary>
        public bool IsGrouping
        {
            get { return _isGrouping; }
            set
            {
                if (_isGrouping != value)
                {
                    _isGrouping = value;
                    OnPropertyChanged(() => IsGrouping);
                }
            }
        }

        public double AverageScore { get; set; }

        public bool IfShowAverageScore { get; set; }

        /// <summary>
        /// A parameter that is not an ExamDataViewModel, including null, is ignored.
        /// </summary>
        protected virtual void OnExecuteDoubleClickImage(object o)
        {
            var examDataViewModel = o as ExamDataViewModel;
            if (examDataViewModel != null)
            {
                ShowDisplayPage(examDataViewModel.Model);
            }
        }

        /// <summary>
        /// The method is async void, so callers cannot observe failures; every exception is caught
        /// and logged instead.
        /// </summary>
        protected async void ShowDisplayPage(ExamData examData)
        {
            try
            {
                Logger.WriteLineInfo("ShowDisplayPage");
                // Any other data type does nothing.
                if (examData.DataType == VidType.Video || examData.DataType == VidType.Raw || examData.DataType == VidType.Image || examData.DataType == VidType.RawImage)
                {
                    var viewModel = new ExamDatasViewModel(this);
                    // Flattens the items of the top-level groups first, then the items of their
                    // child groups. The display page can then step through everything loaded, with
                    // examData preselected.
                    var allDatas = Groups.SelectMany(g => g.ExamDatas).Select(v => v.Model).ToList();
                    allDatas.AddRange(Groups.SelectMany(g => g.ChildGroups.SelectMany(x => x.ExamDatas)).Select(v => v.Model).ToList());
                    viewModel.InitializeDatas(allDatas);
                    viewModel.SetSelectedExamData(examData);
                    var vm = new AlsarenDisplayPageViewModel(viewModel, false)
                    {
                        IsAlsarenImage = examData.IsAlsarenImage,
                    };
                    // The page is shown before the display channel for the item is requested.
                    await UiManager.ShowPageAsync<IAlsarenDisplayPageViewModel>(vm, false).ConfigureAwait(false);
                    await AppManager.Instance.GetManager<IDisplayChannelManager>().RequestCreateDisplayChannelAsync(examData).ConfigureAwait(false);
                    var systemManager = AppManager.Instance.GetManager<ISystemManager>();
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"ShowDisplayPage {ex}");
            }
        }

		/// <summary>
		/// The subclass hook runs first, then the QC-submit handler is removed, which releases the
		/// manager's reference.
		/// </summary>
		protected override void DoDispose()//Excute while Dispose.
        {
            OnDispose();
            ExamDataManager.OnSubmitQCHandler -= ExamDataManager_OnSubmitQCHandler;
        }

        /// <summary>
        /// Adds items one by one, doing each Groups mutation on the main dispatcher. Any exception
        /// aborts the remaining items and is only logged.
        /// </summary>
        protected async void AddItems(IEnumerable<ExamData> examDatas)
        {
            try
            {
                var self = this;
                // True only when the runtime type is exactly ExamDatasViewModel; a subclass of it
                // gets false.
                var hostIsRemedical = GetType() == typeof(ExamDatasViewModel);	//是否是Remedical
                // Snapshots the input once so it is enumerated a single time.
                foreach (var item in examDatas.ToList())
                {
                    if (IssGroupbyApplication != null && IssGroupbyApplication.Value)
                    {
                        // Case-insensitive match on Application. For example, items with "Abdomen"
                        // and "ABDOMEN" land in the same group.
                        var group = Groups.FirstOrDefault(x => string.Compare(x.Description, item.Application, StringComparison.OrdinalIgnoreCase) == 0);
                        if (group != null)
                        {
                            PlatformManager.MainDispatcher.Invoke(() =>
                            {
                                group.AddExamData(self.GetNewExamDataViewModel(item,hostIsRemedical));
                            });
                        }
                        else
                        {
                            // The new group is filled before it is posted to the dispatcher, so it
                            // shows up already holding its first item.
                            group = new ExamDataGroupViewModel(IsImageDisplay, ShowDisplayPage) { Description = item.Application };
							group.AddExamData(GetNewExamDataViewModel(item, hostIsRemedical));
							PlatformManager.MainDispatcher.Invoke(() =>
                            {
                                self.Groups.Add(group);
                            });
                        }
                    }
                    else
                    {
                        // Without grouping, everything goes into one group whose title is hidden.
                        if (Groups.Count == 0)
                        {
                            PlatformManager.MainDispatcher.Invoke(() =>
                            {
                                var group = new ExamDataGroupViewModel(self.IsImageDisplay, ShowDisplayPage) // Create 1 new group
                                {
                                    IsVisible = false,  // Needless to show title
                                };
                                group.ExamDatas.Add(self.GetNewExamDataViewModel(item, hostIsRemedical));	// Add the item into the group
                                self.Groups.Add(group);
                            });
                        }
                        else
                        {
                            PlatformManager.MainDispatcher.Invoke(() =>
                            {
                                var group = self.Groups.FirstOrDefault();

                                if (group != null)
                                {
                                    // Duplicate Ids are skipped only in this single-group path.
                                    var viewModel = group.ExamDatas.FirstOrDefault(x => x.Id == item.Id);

                                    if (viewModel == null)
                                    {
                                        group.ExamDatas.Add(self.GetNewExamDataViewModel(item, hostIsRemedical));
                                    }
                                }
                            });
                        }
                    }
                }
                // Raised once after the whole batch.
                OnPropertyChanged(() => Groups);
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"AbstractExamDatasViewModel AddItems ex:{ex}");

            }
        }

        private ExamDataViewModel GetNewExamDataViewModel(ExamData examData,bool hostIsRemedical)
        {
            return new ExamDataViewModel(examData, hostIsRemedical);
        }

        /// <summary>
        /// Disposes only the items held directly by top-level groups. An override that skips the
        /// base call leaves the parameter subscription in place.
        /// </summary>
        protected virtual void OnDispose()
        {
            if (IssGroupbyApplication != null)
            {
                IssGroupbyApplication.ValueChanged -= OnIsGroupbyApplicationValueChanged;
            }

            Groups.SelectMany(g => g.ExamDatas).ToList().ForEach(d => d.Dispose());
        }
    }
}
