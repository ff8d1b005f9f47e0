/*
 * Shows the exam data held by ExamDataManager as groups of view models and keeps those groups in
 * step with the manager's collection and carotid-info change events. Items arrive through
 * AddItems, either from an explicit InitializeDatas call or from the change handlers, and removed
 * items are taken out of their group on the main dispatcher. Selection is found by scanning each
 * group's direct items first and then its child groups' items, and Open, Open3D and the
 * single-click handler act on that selection. Event subscriptions made in the constructor are
 * dropped in OnDispose.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alsaren.IUS.Common.Args;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Remedical.ViewModels
{
    public sealed class ExamDatasViewModel : ExamRecordInfoViewModelBase
    {
        /// <summary>
        /// Static, so it is resolved once for the type from AppManager and shared by every
        /// instance.
        /// </summary>
        private static IClientConfigurationManager _clientConfigureManager = AppManager.Instance.GetManager<IClientConfigurationManager>();
        
        public ButtonCommand DownloadCommand { get; }

        public ButtonCommand RefreshCommand { get; }
        
        public ButtonCommand OpenCommand { get; }

        public ButtonCommand Open3DCommand { get; }
        
        public ExamDatasViewModel()
        {
            // The all-in-one build labels this view "DeviceUpload"; every other build labels it
            // "Remote".
            Description = _clientConfigureManager.IsAllInOneVersion ? "DeviceUpload" : "Remote";
            DownloadCommand = new ButtonCommand(OnExecuteDownload, "DownloadAll");
            RefreshCommand = new ButtonCommand(OnRefresh, "Refresh");
            OpenCommand = new ButtonCommand(OnOpen, "Open");
            // Hidden until a single click selects an item whose 3D data is ready.
            Open3DCommand = new ButtonCommand(On3DOpen, "Open3D") {IsVisible = false};
            // The events are only subscribed when IssGroupbyApplication exists, because both
            // handlers read IssGroupbyApplication.Value to pick the group.
            if (IssGroupbyApplication != null)
            {
                ExamDataManager.ExamDataCollectionChanged += OnExamDataCollectionChanged;
                ExamDataManager.ExamDataCarotidInfoChanged += OnExamDataCarotidInfoChanged;
            }
        }

        protected override void OnExecuteSingleClickImage(object o)
        {
            var data = o as ExamDataViewModel;
            if (data != null)
            {
                // Both conditions must hold: the item's own 3D command is visible and its
                // conversion state is Converted. When they do, the plain Open button is relabelled
                // "Open2D" to tell it apart from Open3D.
                Open3DCommand.IsVisible = (data.Carotid3DIcon.Open3DCommand.IsVisible && data.Carotid3DIcon.ConvertStatus == Carotid3D.Carotid3DConvertStates.Converted);  
                OpenCommand.Description = Open3DCommand.IsVisible ? "Open2D" : "Open";
                base.OnExecuteSingleClickImage(o);
            }
        }

        private void On3DOpen(object obj)
        {
            // Direct group items are searched before child-group items, so a selected direct item
            // wins over a selected child-group item.
            var examData = Groups.SelectMany(g => g.ExamDatas).FirstOrDefault(d => d.IsSelected) ?? Groups.SelectMany(g => g.ChildGroups.SelectMany(x => x.ExamDatas)).FirstOrDefault(d => d.IsSelected);
            ExamDataViewModel data = examData;
            if (data == null)
            {
                UiManager.ShowHintMessage("SelectOneExamData");
            }
            // The 3D command receives the whole Groups collection as its parameter, not just the
            // selected item.
            data?.Carotid3DIcon.Open3DCommand.Execute(Groups);
        }

        /// <summary>
        /// 加载影像数据
        /// </summary>
        public void InitializeDatas()
        {
            AddItems(ExamDataManager.ExamDatas);
        }

        public void InitializeDatas(IEnumerable<ExamData> examDatas)
        {
            AddItems(examDatas);
        }

        public void SetSelectedExamData(ExamData examData)
        {
            // Matching is by Id, so the argument need not be the same object held by the view
            // models.
            var group = Groups.FirstOrDefault(g => g.ExamDatas.Any(d => d.Id == examData.Id)) ?? Groups.FirstOrDefault(g => g.ChildGroups.SelectMany(x => x.ExamDatas).Any(d => d.Id == examData.Id));
            if (group != null)
            {
                group.IsSelected = true;
                // Data with carotid info lives in a child group keyed by scan type, so the child
                // group is selected first and then the item inside it. Data without carotid info
                // clears any child-group selection and selects the item directly in the group.
                if (examData.CarotidInfo != null)
                {
                    group.SetSelectedChildGroup(examData.CarotidInfo.CarotidScanType);
                    group.SetSelectedChildGroupExamData(examData);
                }
                else
                {
                    group.ClearSelectedChildGroup();
                    var viewModel = group.ExamDatas.FirstOrDefault(r => r.Id == examData.Id);
                    if (viewModel != null)
                    {
                        viewModel.IsSelected = true;
                    }
                }
            }
        }

        private void OnOpen(object obj)
        {
            var examData = Groups.SelectMany(g => g.ExamDatas).FirstOrDefault(d => d.IsSelected) ?? Groups.SelectMany(g => g.ChildGroups.SelectMany(x => x.ExamDatas)).FirstOrDefault(d => d.IsSelected);
            ExamDataViewModel data = examData;
            if (data == null)
            {
                UiManager.ShowHintMessage("SelectOneExamData");
            }
            OnExecuteDoubleClickImage(data);
        }
        
        /// <summary>
        /// The true argument is passed straight to GetSelectedExamDatasAsync. Failures are only
        /// logged, and IsBusy is reset in every case.
        /// </summary>
        private async void OnRefresh(object obj)
        {
            try
            {
                IsBusy = true;
                await ExamDataManager.GetSelectedExamDatasAsync(true);
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"terminal datas OnRefresh ex {e}");
            }
            finally
            {
                IsBusy = false;
            }
        }
        
        private void OnExecuteDownload(object o)
        {
            ExamDataManager.DownLoad();
        }
        
        /// <summary>
        /// Rebuilds the view after the grouping mode changes by clearing every group and replaying
        /// all of ExamDataManager.ExamDatas as added items, so AddItems places them again under the
        /// new mode.
        /// </summary>
        protected override void OnIsGroupbyApplicationValueChanged(object sender, EventArgs eventArgs)
        {
            Groups.Clear();
            this.OnExamDataCollectionChanged(null, new CollectionChangedArgs<ExamData>(null, ExamDataManager.ExamDatas));
        }
        
        private void OnExamDataCollectionChanged(object sender, CollectionChangedArgs<ExamData> args)
        {
            if (args.RemovedItems != null)
            {
                foreach (var item in args.RemovedItems)
                {
                    // When grouping by application, the group is the one whose Description equals
                    // the item's Application ignoring case, so "carotid" finds a group described
                    // as "Carotid". Otherwise the first group is used. If nothing matches, group
                    // is null and the removal is skipped.
                    var group = IssGroupbyApplication.Value
                            ? Groups.FirstOrDefault(x =>
                                string.Compare(x.Description, item.Application, StringComparison.CurrentCultureIgnoreCase)
                                == 0)
                            : Groups.FirstOrDefault();

                    PlatformManager.MainDispatcher.Invoke(() => { group?.RemoveExamData(item); });
                    // A removed item may have been the one that enabled Open3D, so the 3D button
                    // and the "Open2D" label are reset for each removal.
                    Open3DCommand.IsVisible = false;
                    OpenCommand.Description = "Open";
                }
            }

            if (args.AddedItems != null)
            {
                AddItems(args.AddedItems);
            }

            // Downloading is only enabled while at least one group exists.
            DownloadCommand.IsEnabled = Groups.Count > 0;
            // The shown patient info may belong to a removed item, so it is cleared and the
            // binding is notified.
            PatienInfoProperties = null;
            OnPropertyChanged(() => PatienInfoProperties);
        }
        
        private void OnExamDataCarotidInfoChanged(object sender, IEnumerable<ExamData> e)
        {
            if (e != null && e.Any())
            {
                foreach (var item in e)
                {
                    var group = IssGroupbyApplication.Value
                        ? Groups.FirstOrDefault(x =>
                            string.Compare(x.Description, item.Application, StringComparison.CurrentCultureIgnoreCase)
                            == 0)
                        : Groups.FirstOrDefault();

                    // Each changed item is first taken out of its group's carotid entries on the
                    // main dispatcher; the AddItems call below then adds the whole set back with
                    // its new carotid info.
                    PlatformManager.MainDispatcher.Invoke(() => { group?.RemoveCarotidExamDataFromGroup(item); });
                }
                AddItems(e);
            }
            PatienInfoProperties = null;
            OnPropertyChanged(() => PatienInfoProperties);
        }

        protected override void OnDispose()
        {
            // Mirrors the constructor's subscriptions, so the manager no longer calls into a
            // disposed view model.
            ExamDataManager.ExamDataCollectionChanged -= OnExamDataCollectionChanged;
            ExamDataManager.ExamDataCarotidInfoChanged -= OnExamDataCarotidInfoChanged;
            base.OnDispose();
        }
    }
}
