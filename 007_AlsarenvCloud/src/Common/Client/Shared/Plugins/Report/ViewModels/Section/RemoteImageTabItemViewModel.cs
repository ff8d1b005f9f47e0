/*
 * Shows a report's exam data as a grouped image tab and keeps the report's remote image list in
 * step with it. The constructor fills the groups from ReportData.ExamDatas. It then listens to
 * ReportData.DataUpdated and, when a group-by-application option exists, to
 * ExamDataManager.ExamDataCollectionChanged. Each added exam data produces a view item, matched
 * later by Id, and an ImageInfo of type Remote, matched by ExamRecordId, and a removal undoes
 * both. An element value passed to SetReportElementValue is stored and applied to current and
 * later items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Alsaren.IUS.Common.Args;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Interfaces;
using Alsaren.IUS.Common.IO;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Data;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Report;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Remedical.Report.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Remedical.ViewModels;
using Alsaren.vCloud.Report.Shared.Interfaces;
using Alsaren.vCloud.Report.Shared.Models;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Report.ViewModels.Section
{
    public class RemoteImageTabItemViewModel : AbstractExamDatasViewModel
    {
        /// <summary>
        /// Stored so that exam data arriving after SetReportElementValue gets the same element
        /// value. It is null until that method is called.
        /// </summary>
        private IElementValue _elementValue;

        private readonly ReportData _reportData;
        public ICommand RefreshCommand { get; }

        public RemoteImageTabItemViewModel(ReportData reportData)
        {
            RefreshCommand = new ButtonCommand(OnRefresh, "Refresh");
            // The tab label is picked once from the client configuration and is not updated
            // afterwards.
            Description = AppManager.Instance.GetManager<IClientConfigurationManager>().IsAllInOneVersion
                ? "DeviceUpload"
                : "RemoteImages";

            _reportData = reportData;

            // Groups are filled before the handlers are attached, so the first items come only
            // from ReportData.ExamDatas.
            Initialize();
        
            _reportData.DataUpdated += OnReportDataUpdated;

            // The collection handler reads IssGroupbyApplication.Value, so it is attached only
            // when that option exists.
            if (IssGroupbyApplication != null)
            {
                ExamDataManager.ExamDataCollectionChanged += OnExamDataCollectionChanged;
            }
        }

        public void SetReportElementValue(IElementValue elementValue)
        {
            _elementValue = elementValue;

            // Covers top-level groups plus one level of child groups; exam data nested any deeper
            // does not receive the element value.
            var currentExamDataVms = Groups.SelectMany(g => g.ExamDatas).ToList();
            currentExamDataVms.AddRange(Groups.SelectMany(g => g.ChildGroups.SelectMany(x => x.ExamDatas)));
            foreach (var currentExamDataVm in currentExamDataVms)
            {
                currentExamDataVm.SetImageElementValue(elementValue);
            }
        }

        private void Initialize()
        {
            AddItems(_reportData.ExamDatas);
        }

        private void OnReportDataUpdated(object sender, EventArgs e)
        {
            Initialize();
        }

        private void OnExamDataCollectionChanged(object sender, CollectionChangedArgs<ExamData> args)
        {
            try
            {
                if (args.RemovedItems != null)
                {
                    foreach (var item in args.RemovedItems)
                    {
                        // With grouping on, the group searched is the one whose Description equals
                        // the item's Application, ignoring case; otherwise the first group is
                        // searched.
                        var group = IssGroupbyApplication.Value ? Groups.FirstOrDefault(x => string.Compare(x.Description, item.Application, StringComparison.OrdinalIgnoreCase) == 0) : Groups.FirstOrDefault();
                        var removed = group?.ExamDatas.FirstOrDefault(x => x.Id == item.Id);

                        if (removed != null)
                        {
                            // The report image is matched by ExamDataId against ExamRecordId, and it is
                            // dropped before the view item so the report never keeps an image for
                            // an exam that is gone.
                            var imageInfo = _reportData.Images.FirstOrDefault(i => i.ExamDataId == item.ExamRecordId);
                            if (imageInfo != null)
                            {
                                _reportData.Images.Remove(imageInfo);
                            }
                            // Invoke runs the removal on the main dispatcher and waits for it, so
                            // the group is updated before the next removed item is looked up.
                            PlatformManager.MainDispatcher.Invoke(() => group.RemoveExamData(removed.GetExamData()));
                        }
                    }
                }

                if (args.AddedItems != null)
                {
                    // The view items must exist before the Id lookup below can find them and give
                    // them the element value.
                    AddItems(args.AddedItems);

                    if (_elementValue != null)
                    {
                        var addedItemIds = args.AddedItems.Select(i => i.Id);
                        var newItems = Groups.SelectMany(g => g.ExamDatas).Where(d => addedItemIds.Contains(d.Id))
                            .ToList();
                        newItems.AddRange(
                            Groups.SelectMany(g => g.ChildGroups.SelectMany(x => x.ExamDatas))
                                .Where(v => addedItemIds.Contains(v.Id)));
                        foreach (var newItem in newItems)
                        {
                            newItem.SetImageElementValue(_elementValue);
                        }
                    }

                    // One Remote image per added exam data, keyed by ExamRecordId so that the
                    // removal branch above can find it again.
                    var newImageInfos = args.AddedItems.Select(i =>
                        new ImageInfo
                        {
                            ExamDataId = i.ExamRecordId,
                            ImageBuffer = new ByteBuffer(i.PreviewImageBytes),
                            Type = ImageType.Remote
                        });

                    _reportData.Images.AddRange(newImageInfos);
                }
            }
            catch (Exception ex)
            {
                // One failing item stops the rest of the batch. The error is logged and not
                // rethrown.
                Logger.WriteLineError($"RemoteTabItem refresh exam datas error {ex}");
            }
        }

        /// <summary>
        /// Exceptions are caught here because an async void method has no caller that could observe
        /// them, and finally always clears the busy flag.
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
                Logger.WriteLineError($"RemoteImageTab OnRefresh ex:{e}");
            }
            finally
            {
                IsBusy = false;
            }
        }

        protected override void OnIsGroupbyApplicationValueChanged(object sender, EventArgs eventArgs)
        {
            IsGrouping = IssGroupbyApplication.Value;
            Groups.Clear();
            var replayedIds = ExamDataManager.ExamDatas.Select(e => e.ExamRecordId).ToList();
            // Remote images of the current exam data are removed first because the replay below
            // adds one per exam data again. With three exam datas the list keeps three Remote
            // entries instead of growing to six. Images of other types stay.
            foreach (var staleImage in _reportData.Images.Where(i => i.Type == ImageType.Remote && replayedIds.Contains(i.ExamDataId)).ToList())
            {
                _reportData.Images.Remove(staleImage);
            }
            // Passing null as the removed items skips the removal branch, so the whole current
            // collection is treated as newly added and the groups are rebuilt in the new layout.
            OnExamDataCollectionChanged(null, new CollectionChangedArgs<ExamData>(null, ExamDataManager.ExamDatas));
        }


        protected override void OnDispose()
        {
            _reportData.DataUpdated -= OnReportDataUpdated;

            ExamDataManager.ExamDataCollectionChanged -= OnExamDataCollectionChanged;
            base.OnDispose();
        }
    }
}
