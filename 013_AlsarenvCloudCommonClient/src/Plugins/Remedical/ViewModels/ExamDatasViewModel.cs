/*
 * Shows an exam's images in groups and in child groups (carotid scan types, thyroid positions) and
 * keeps them in step with the exam data manager. The constructor subscribes to the manager's
 * collection and carotid-info events and to the Remedical tab-description event. Those handlers
 * remove and add items on the main dispatcher. Refresh reloads the selected exam record's data.
 * Save and Download gather image ids from the groups and pass them to ExamDataManager.DownLoad.
 * OnDispose unsubscribes the three handlers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Alsaren.IUS.Common.Args;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Network;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Plugins.Remedical.ViewModels.Carotid3D;
using Alsaren.vCloud.Protocol;
using Alsaren.vCloud.Protocol.Infrastructures;

#pragma warning disable 1591

namespace Alsaren.vCloud.Common.Client.Plugins.Remedical.ViewModels
{
    public sealed class ExamDatasViewModel : ExamRecordInfoViewModelBase
    {
        /// <summary>
        /// Static, so it is fetched once for the type and shared by every instance; only its
        /// IsAllInOneVersion flag is read here.
        /// </summary>
        static IClientConfigurationManager _clientConfigureManager = AppManager.Instance.GetManager<IClientConfigurationManager>();

        #region Commands

        public ButtonCommand DownloadCommand { get; }
        public ButtonCommand RefreshCommand { get; }
        public ButtonCommand SelectAllImageCommand { get; }
        public ButtonCommand SaveCommand { get; }
        public ButtonCommand Open3DCommand { get; }

        #endregion

        #region Manager

        public IUIManager uIManager { get; }
        IvCloudClientManager _vCloudClientManager;
        INewReportManager _newReportManager;

        #endregion

        #region Method

        public ExamDatasViewModel(ViewModel parent)
        {
            uIManager = AppManager.Instance.GetManager<IUIManager>();
            _vCloudClientManager = AppManager.Instance.GetManager<IvCloudClientManager>();
            _newReportManager = AppManager.Instance.GetManager<INewReportManager>();

            _vCloudClientManager.Remedical.IfChangeDescriptionOfTabItemHandler += Remedical_IfChangeDescriptionOfTabItemHandler;
            // In all-in-one mode the tab is labelled "DeviceUpload" whatever else applies;
            // otherwise it starts as "CloudImage".
            Description = _clientConfigureManager.IsAllInOneVersion ? "DeviceUpload" : "CloudImage";

            DownloadCommand = new ButtonCommand(OnExecuteDownload, "DownloadAll");
            RefreshCommand = new ButtonCommand(OnRefresh, "Refresh");
            SelectAllImageCommand = new ButtonCommand(OnSelectAllImage, "SelectAll");
            SaveCommand = new ButtonCommand(OnSave, "Save");
            // Stays hidden until a single-clicked image has converted 3D data.
            Open3DCommand = new ButtonCommand(On3DOpen, "Open3D") { IsVisible = false };

            if (parent is ExamDatasViewModel)
            {
                IsImageDisplay = true;
            }

            // The collection handlers read IssGroupbyApplication.Value to find an item's group, so
            // they are attached only when that setting exists.
            if (IssGroupbyApplication != null)
            {
                ExamDataManager.ExamDataCollectionChanged += OnExamDataCollectionChanged;
                ExamDataManager.ExamDataCarotidInfoChanged += OnExamDataCarotidInfoChanged;
            }
        }

        /// <summary>
        /// Swaps the label between "QCImages" and "CloudImage" by the Remedical flag, then reloads
        /// the images through OnRefresh.
        /// </summary>
        private async void Remedical_IfChangeDescriptionOfTabItemHandler(object sender, EventArgs e)
        {
            if(_vCloudClientManager.Remedical.IfChangeDescriptionOfTabItem)
            {
                Description = _clientConfigureManager.IsAllInOneVersion ? "DeviceUpload" : "QCImages";
            }
            else
            {
                Description = _clientConfigureManager.IsAllInOneVersion ? "DeviceUpload" : "CloudImage";
            }
            OnRefresh(null);
        }

        protected override void OnExecuteSingleClickImage(object o)
        {
            ExamDataViewModel model = o as ExamDataViewModel;
            if (model != null)
            {
                // Both conditions must hold: the image's own 3D command is visible and its
                // conversion state is Converted. Save is then relabelled "Open2D" so the two open
                // actions can be told apart.
                Open3DCommand.IsVisible = model.Carotid3DIcon.Open3DCommand.IsVisible && model.Carotid3DIcon.ConvertStatus == Carotid3DConvertStates.Converted;
                SaveCommand.Description = Open3DCommand.IsVisible ? "Open2D" : "Open";
                // Arguments that are not ExamDataViewModel never reach the base handler.
                base.OnExecuteSingleClickImage(o);
            }
        }

        void On3DOpen(object obj)
        {
            // Top-level group items are searched before child-group items, and the first selected
            // image wins.
            ExamDataViewModel model = Groups.SelectMany(g => g.ExamDatas).FirstOrDefault(d => d.IsSelected) ?? Groups.SelectMany(g => g.ChildGroups.SelectMany(x => x.ExamDatas)).FirstOrDefault(d => d.IsSelected);

            if (model == null)
            {
                UiManager.ShowHintMessage("SelectOneExamData");
            }
            if (model == null) return;
            // The whole Groups collection is handed to the image's own 3D command.
            model.Carotid3DIcon.Open3DCommand.Execute(Groups);
        }

        public void InitializeDatas()
        {
            AddItems(ExamDataManager.ExamDatas);
        }

        public void InitializeDatas(IEnumerable<ExamData> examDatas)
        {
            AddItems(examDatas);
        }

        /// <summary>
        /// Finds the group holding the image by Id, looking at top-level items before child groups;
        /// if no group holds it, nothing changes. A carotid image selects its scan-type child
        /// group, and a positioned image selects its thyroid child group. Any other image clears
        /// the child-group selection and is selected directly.
        /// </summary>
        public void SetSelectedExamData(ExamData examData)
        {
            var group = Groups.FirstOrDefault(g => g.ExamDatas.Any(d => d.Id == examData.Id)) ?? Groups.FirstOrDefault(g => g.ChildGroups.SelectMany(x => x.ExamDatas).Any(d => d.Id == examData.Id));
            if (group != null)
            {
                group.IsSelected = true;
                if (examData.CarotidInfo != null)
                {
                    group.SetSelectedChildGroup(examData.CarotidInfo.CarotidScanType);
                    group.SetSelectedChildGroupExamData(examData);
                }
                else
                {
                    if (examData.ImageLocation is PositionImageLocationInfo thyroidImageLocationInfo)
                    {
                        group.SetSelectedThyroidChildGroup(thyroidImageLocationInfo.Position);
                        group.SetSelectedThroidChildGroupExamData(examData);
                    }
                    else
                    {
                        group.ClearSelectedChildGroup();
                        var selectedItem = group.ExamDatas.FirstOrDefault(r => r.Id == examData.Id);
                        if (selectedItem != null)
                        {
                            selectedItem.IsSelected = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Child groups are walked as well, so nested images are selected along with top-level
        /// ones.
        /// </summary>
        void OnSelectAllImage(object obj)
        {
            foreach (var group in Groups)
            {
                group.SelectedAllExamData();
                foreach (var child in group.ChildGroups)
                {
                    child.SelectedAllExamData();
                }
            }
        }

        void OnSave(object obj)
        {
            // Yields the union of the selected top-level and child-group images. For example, 2
            // selected top-level and 1 selected child image give 3 ids.
            var models = Groups.SelectMany(g => g.ExamDatas).Where(d => d.IsSelected).ToList();

            if (models == null || models.Count() == 0)
            {
                models = Groups.SelectMany(g => g.ChildGroups.SelectMany(x => x.ExamDatas)).Where(d => d.IsSelected).ToList();
            }
            else
            {
                var list = Groups.SelectMany(g => g.ChildGroups.SelectMany(x => x.ExamDatas)).Where(d => d.IsSelected);
                if (list != null)
                {
                    models.AddRange(list);
                }
            }

            if (models == null || models.Count() == 0)
            {
                UiManager.ShowHintMessage("SelectOneExamData");
            }
            else
            {
                // The ids are passed as a List<string>, which is the only argument type
                // OnExecuteDownload keeps.
                OnExecuteDownload(models.Select(c => c.Id).ToList());
            }
        }

        /// <summary>
        /// An async void command handler, so every exception is caught and logged here. The finally
        /// block resets IsBusy even after the early return below.
        /// </summary>
        async void OnRefresh(object obj)
        {
            try
            {
                IsBusy = true;
                foreach (var group in Groups)
                {
                    // Groups are cleared on the main dispatcher because they back the UI.
                    PlatformManager.MainDispatcher.Invoke(() =>
                    {
                        group.ClearExamData();
                    });
                }

                var examRecordManager = AppManager.Instance.GetManager<IExamRecordManager>();

                // 聊天时使用
                if (examRecordManager.ExamRecordIdOfChat != null)
                {
                    // A chat record id overrides the current selection before the null check that
                    // follows.
                    examRecordManager.SelectedExamRecord = examRecordManager.GetExamRecordById(examRecordManager.ExamRecordIdOfChat);
                }

                // With no record selected, the manager's exam data and report info are cleared and
                // nothing is fetched.
                if (examRecordManager.SelectedExamRecord == null)
                {
                    ExamDataManager.Clear_examDatas();
                    _newReportManager.Clear__reportInfos();
                    return;
                }
                // The data fetch is awaited before the QC-submit handler runs, with this view
                // model as sender.
                await ExamDataManager.GetSelectedExamDatasAsync(true);
                await ExamDataManager.ExamDataManager_OnSubmitQCHandler(this, null);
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

        void OnExecuteDownload(object o)
        {
            // A parameter that is not a List<string>, such as the button's own null, becomes an
            // empty list for DownLoad.
            var ids = o as List<string>;
            var eIds = ids == null ? new List<string>() : ids;
            ExamDataManager.DownLoad(eIds);
        }

        protected override void OnIsGroupbyApplicationValueChanged(object sender, EventArgs eventArgs)
        {
            // A change of grouping mode discards every group and replays all current exam data as
            // added items, so the groups are rebuilt under the new mode.
            Groups.Clear();
            OnExamDataCollectionChanged(null, new CollectionChangedArgs<ExamData>(null, ExamDataManager.ExamDatas));
        }

        void OnExamDataCollectionChanged(object sender, CollectionChangedArgs<ExamData> args)
        {
            if (args.RemovedItems != null)
            {
                // When every image shown in the groups is being removed, clear each
                // group in one pass instead of locating them one by one. Images held in child
                // groups are counted too.
                if (args.RemovedItems.Count() == Groups.Sum(a => a.ExamDatas.Count + a.ChildGroups.Sum(c => c.ExamDatas.Count)))
                {
                    foreach (var group in Groups)
                    {
                        PlatformManager.MainDispatcher.Invoke(() =>
                        {
                            group.ClearExamData();
                        });

                    }

                }
                else
                {
                    foreach (var item in args.RemovedItems)
                    {

                        {
                            // In grouped mode the group is matched case-insensitively on its
                            // Description against the item's Application; otherwise the first
                            // group is used. A missing group makes the removal a no-op.
                            ExamDataGroupViewModel group;
                            if (IssGroupbyApplication.Value)
                            {
                                group = Groups.FirstOrDefault(x => string.Compare(x.Description, item.Application, StringComparison.OrdinalIgnoreCase) == 0);
                            }
                            else
                            {
                                group = Groups.FirstOrDefault();
                            }

                            PlatformManager.MainDispatcher.Invoke(() =>
                            {
                                group?.RemoveExamData(item);
                            });

                        }

                        // Each removal hides Open3D and resets Save's label, since the clicked
                        // image may be the one removed.
                        Open3DCommand.IsVisible = false;
                        SaveCommand.Description = "Open";
                    }
                }
            }

            // Additions run after removals, so a single event can replace items.
            if (args.AddedItems != null)
            {
                AddItems(args.AddedItems);
            }

            // Download stays enabled only while at least one group exists.
            DownloadCommand.IsEnabled = Groups.Count > 0;
            // Nulling the property and raising the change makes bindings read the patient info
            // again.
            PatienInfoProperties = null;
            OnPropertyChanged(() => PatienInfoProperties);
        }

        /// <summary>
        /// Each changed image is taken out of its group's carotid placement and then added again
        /// through AddItems, so it lands under its new carotid info. AddItems runs only for a
        /// non-empty list, but the patient info is reset in every case.
        /// </summary>
        void OnExamDataCarotidInfoChanged(object sender, IEnumerable<ExamData> e)
        {
            if (e != null && e.Any())
            {
                foreach (var item in e)
                {
                    {
                        ExamDataGroupViewModel group;
                        if (IssGroupbyApplication.Value)
                        {
                            group = Groups.FirstOrDefault(x => string.Compare(x.Description, item.Application, StringComparison.OrdinalIgnoreCase) == 0);
                        }
                        else
                        {
                            group = Groups.FirstOrDefault();
                        }

                        PlatformManager.MainDispatcher.Invoke(() =>
                        {
                            group?.RemoveCarotidExamDataFromGroup(item);
                        });

                    }

                }

                AddItems(e);
            }

            PatienInfoProperties = null;
            OnPropertyChanged(() => PatienInfoProperties);
        }

        /// <summary>
        /// Unsubscribing releases the manager references to this instance. Removing a handler that
        /// was never attached has no effect.
        /// </summary>
        protected override void OnDispose()
        {
            ExamDataManager.ExamDataCollectionChanged -= OnExamDataCollectionChanged;
            ExamDataManager.ExamDataCarotidInfoChanged -= OnExamDataCarotidInfoChanged;
            _vCloudClientManager.Remedical.IfChangeDescriptionOfTabItemHandler -= Remedical_IfChangeDescriptionOfTabItemHandler;
            base.OnDispose();
        }

        #endregion
    }
}
