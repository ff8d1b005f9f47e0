/*
 * Base tab view model that collects exam data items into Groups for display and opens the display
 * page when an image is double-clicked. The "PreviewImagesAutoGrouping" system parameter chooses
 * the layout: when it is true, items are grouped by their Application text; otherwise they go into
 * one hidden group. The constructor resolves the managers from AppManager and subscribes to that
 * parameter's ValueChanged event, and subclasses react to it through the abstract handler.
 * Subclasses feed data through AddItems, and OnDispose undoes the subscription and disposes the
 * item view models.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Input;
using Alsaren.IUS.Common.Client;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Setting.Shared.ConfigModel.Parameters;
using Alsaren.vCloud.Common.Client.Shared.Common.Commands;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Common.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Page;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Remedical.Models;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Remedical.ViewModels
{
    public abstract class AbstractExamDatasViewModel : TabItemViewModel
    {
        #region protected 属性
        /// <summary>
        /// Runs whenever the grouping parameter changes value; it is subscribed only when the
        /// parameter exists, so implementations are never called otherwise.
        /// </summary>
        protected abstract void OnIsGroupbyApplicationValueChanged(object sender, EventArgs eventArgs);

        /// <summary>
        /// Null when the system manager has no "PreviewImagesAutoGrouping" parameter, so every use
        /// checks for null first.
        /// </summary>
        protected BoolParameter IssGroupbyApplication { get; }

        /// <summary>
        /// 检查数据管理器。
        /// </summary>
        protected IExamDataManager ExamDataManager { get; }

        /// <summary>
        /// 客户端平台管理器。
        /// </summary>
        protected IPlatformManager PlatformManager { get; }

        /// <summary>
        /// 用户界面管理器。
        /// </summary>
        protected IUIManager UiManager { get; }

        #endregion

        #region public 属性

        /// <summary>
        /// 检查数据组。
        /// </summary>
        public ObservableCollection<ExamDataGroupViewModel> Groups { get; }

        /// <summary>
        /// 检查数据双击。
        /// </summary>
        public ICommand DoubleClickImageCommand { get; }
        private bool _isGrouping;

        /// <summary>
        /// Starts from the parameter value in the constructor and raises PropertyChanged only on a
        /// real change; this class never updates it afterwards.
        /// </summary>
        public bool IsGrouping
        {
            get => this._isGrouping;
            set
            {
                if (this._isGrouping == value)
                {
                    return;
                }

                this._isGrouping = value;
                this.OnPropertyChanged(() => this.IsGrouping);
            }
        }

        #endregion

        #region 构造函数
        /// <summary>
        /// Groups is created first, because later calls and bindings read it; the managers come
        /// from the AppManager singleton, so they must be registered before any subclass is
        /// constructed.
        /// </summary>
        protected AbstractExamDatasViewModel() : base("LoadingExamDatas")
        {
            this.Groups = new ObservableCollection<ExamDataGroupViewModel>();
            this.UiManager = AppManager.Instance.GetManager<IUIManager>();
            this.PlatformManager = AppManager.Instance.GetManager<IPlatformManager>();
            this.ExamDataManager = AppManager.Instance.GetManager<IExamDataManager>();
            var systemManager = AppManager.Instance.GetManager<ISystemManager>();
            IssGroupbyApplication = systemManager.GetParameter<BoolParameter>("PreviewImagesAutoGrouping");
            if (this.IssGroupbyApplication != null)
            {
                this.IsGrouping = this.IssGroupbyApplication.Value;
                // The subscription keeps this instance referenced by the parameter until OnDispose
                // removes the handler.
                this.IssGroupbyApplication.ValueChanged += this.OnIsGroupbyApplicationValueChanged;
            }
            this.DoubleClickImageCommand = new RelayCommand(this.OnExecuteDoubleClickImage);
        }
        #endregion

        #region protected 方法
        /// <summary>
        /// Any command argument that is not an ExamDataViewModel is ignored.
        /// </summary>
        protected virtual void OnExecuteDoubleClickImage(object o)
        {
            if (o is ExamDataViewModel item)
            {
                this.ShowDisplayPage(item.Model);
            }
        }
        /// <summary>
        /// Only the four video data types open the page; for any other type the call does nothing.
        /// Because the method is async void, failures are caught and logged here rather than thrown
        /// to the caller.
        /// </summary>
        protected async void ShowDisplayPage(ExamData examData)
        {
            try
            {
                Logger.WriteLineInfo("ShowDisplayPage");
                if (examData.DataType == VidType.AlsarenVidMovie ||
                    examData.DataType == VidType.AlsarenVidSingle ||
                    examData.DataType == VidType.ThirdVidMovie ||
                    examData.DataType == VidType.ThirdVidSingle)
                {
                    var examDatasViewModel = new ExamDatasViewModel();
                    // Builds the flat list shown on the display page: all items of the top-level
                    // groups come first, then the items of every child group, with no removal of
                    // duplicates.
                    var datas = this.Groups.SelectMany(g => g.ExamDatas).Select(v => v.Model).ToList();
                    datas.AddRange(this.Groups.SelectMany(g => g.ChildGroups.SelectMany(x => x.ExamDatas)).Select(v => v.Model).ToList());
                    examDatasViewModel.InitializeDatas(datas);
                    examDatasViewModel.SetSelectedExamData(examData);
                    var viewModel = new AlsarenDisplayPageViewModel(examDatasViewModel) { IsAlsarenImage = examData.IsAlsarenImage };
                    // ConfigureAwait(false) lets the rest of the method continue off the captured
                    // context, and the display channel is requested only after the page has been
                    // shown.
                    await this.UiManager.ShowPageAsync<IAlsarenDisplayPageViewModel>(viewModel).ConfigureAwait(false);
                    var systemManager = AppManager.Instance.GetManager<ISystemManager>();
                    var imageProcessingPriorType = systemManager.GetParameter<EnumStringParameter>("ImageProcessingPriorType");
                    // Only the exact string "Quality" selects ImageQuality.Quality; any other
                    // value, such as "Speed" or an empty string, selects Speed.
                    var defaultImageQuelity = imageProcessingPriorType.Value == "Quality" ? ImageQuality.Quality : ImageQuality.Speed;
                    var displayChannelManager = AppManager.Instance.GetManager<IDisplayChannelManager>();
                    await displayChannelManager.RequestCreateDisplayChannelAsync(examData, defaultImageQuelity);

                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"ShowDisplayPage {e}");
            }
        }
        #endregion

        #region BaseViewModel
        /// <summary>
        /// Forwards to the virtual OnDispose so subclasses can extend cleanup; overrides should
        /// call the base so the event handler is removed.
        /// </summary>
        protected override void DoDispose()
        {
            this.OnDispose();
        }
        #endregion

        #region 方法
        protected void AddItems(IEnumerable<ExamData> examDatas)
        {
            // True only when the runtime type is exactly ExamDatasViewModel, not a subclass of it,
            // and this flag is passed to every item created below.
            var hostIsRemedical = this.GetType() == typeof(ExamDatasViewModel);
            foreach (var item in examDatas)
            {
                if (this.IssGroupbyApplication != null && this.IssGroupbyApplication.Value)
                {
                    // Group names are matched case-insensitively, so items with Application
                    // "Abdomen" and "ABDOMEN" land in the same group, which keeps the first
                    // spelling.
                    var group = this.Groups.FirstOrDefault(x => string.Compare(x.Description, item.Application, StringComparison.OrdinalIgnoreCase) == 0);
                    if (group != null)
                    {
                        this.PlatformManager.MainDispatcher.Invoke(() => group.AddExamData(this.GetNewExamDataViewModel(item, hostIsRemedical)));
                    }
                    else
                    {
                        // A new group is filled with its first item before it is attached, and
                        // only the attach step to the bound Groups collection goes through the
                        // main dispatcher.
                        group = new ExamDataGroupViewModel
                        {
                            Description = item.Application
                        };
                        group.AddExamData(this.GetNewExamDataViewModel(item, hostIsRemedical));
                        this.PlatformManager.MainDispatcher.Invoke(() => this.Groups.Add(group));
                    }
                }
                else
                {
                    // In ungrouped mode, the first item creates a single hidden group. Later items
                    // join that first group, and an item is skipped when an entry with the same Id
                    // is already there.
                    if (Groups.Count == 0)
                    {
                        this.PlatformManager.MainDispatcher.Invoke(() =>
                        {
                            var gropInstance = new ExamDataGroupViewModel { IsVisible = false };
                            gropInstance.ExamDatas.Add(this.GetNewExamDataViewModel(item, hostIsRemedical));
                            this.Groups.Add(gropInstance);
                        });
                    }
                    else
                    {
                        this.PlatformManager.MainDispatcher.Invoke(() =>
                        {
                            var group = this.Groups.FirstOrDefault();
                            if (group != null)
                            {
                                var examData = group.ExamDatas.FirstOrDefault(x => x.Id == item.Id);
                                if (examData == null)
                                {
                                    group.ExamDatas.Add(this.GetNewExamDataViewModel(item, hostIsRemedical));
                                }
                            }
                        });
                    }
                }
            }
            // Raised once per call after all items are processed, not once for each item.
            this.OnPropertyChanged(() => this.Groups);
        }

        private ExamDataViewModel GetNewExamDataViewModel(ExamData examData, bool hostIsRemedical)
        {
            return new ExamDataViewModel(examData, hostIsRemedical);
        }

        /// <summary>
        /// Disposes the item view models held directly in the top-level groups' ExamDatas after
        /// detaching the parameter handler.
        /// </summary>
        protected virtual void OnDispose()
        {
            if (this.IssGroupbyApplication != null)
            {
                this.IssGroupbyApplication.ValueChanged -= this.OnIsGroupbyApplicationValueChanged;
            }
            // Dispose ExamDatas
            this.Groups.SelectMany(g => g.ExamDatas).ToList().ForEach(d => d.Dispose());
        }

        #endregion
    }
}
