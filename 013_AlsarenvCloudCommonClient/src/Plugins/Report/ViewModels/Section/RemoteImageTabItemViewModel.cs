/*
 * Keeps an image tab in step with a shared ReportData and the exam data manager. Exams from the
 * report are placed into Groups through AddItems, and three events drive updates. Report data
 * changes rebuild the groups from the report's exams, and loaded preview images copy their bytes
 * into matching report images. Exam collection changes remove or add exam view models together
 * with their Capture image entries. An element value set by the report is remembered and applied
 * to the grouped exams and to later additions, and OnDispose detaches the handlers.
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
using Alsaren.IUS.Common.Setting.ConfigModel.Parameters;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Report;
using Alsaren.vCloud.Common.Client.Plugins.Remedical.ViewModels;
using Alsaren.vCloud.Report.Shared.Models;

namespace Alsaren.vCloud.Common.Client.Plugins.Report.ViewModels.Section
{
    public class RemoteImageTabItemViewModel : AbstractExamDatasViewModel
    {
        /// <summary>
        /// Remembered so that exams added after SetReportElementValue receive the same element
        /// value; it is null until that call.
        /// </summary>
        private IElementValue _elementValue;

        #region Property

        public ICommand RefreshCommand { get; }

        private readonly ReportData _reportData;

        #endregion

        #region Constructor

        public RemoteImageTabItemViewModel(ReportData reportData)
            : base()
        {
            RefreshCommand = new ButtonCommand(OnRefresh, "Refresh");

            var configManager = AppManager.Instance.GetManager<IClientConfigurationManager>();
            // The tab title depends on the edition: all-in-one builds show DeviceUpload, the
            // others CloudImage.
            Description = configManager.IsAllInOneVersion ? "DeviceUpload" : "CloudImage";

            // initial
            _reportData = reportData;
            // _reportData must be assigned before Initialize, which reads its ExamDatas.
            Initialize();

            // events
            _reportData.DataUpdated += OnReportDataUpdated;

            // Collection changes are followed only when the group-by-application setting exists,
            // because the removal path reads its Value.
            if (IssGroupbyApplication != null)
            {
                ExamDataManager.ExamDataCollectionChanged += OnExamDataCollectionChanged;
            }

            ExamDataManager.ExamDataPreviewImageLoaded += OnExamDataPreviewImageLoaded;
        }

        /// <summary>
        /// Report images are matched by Name against the exam Id, and exams not yet in the report
        /// are appended to its ExamDatas. The groups are rebuilt through Initialize only when at
        /// least one report image received new bytes.
        /// </summary>
        private void OnExamDataPreviewImageLoaded(object sender, IList<ExamData> e)
        {
            var updated = false;

            foreach (var examData in e)
            {
                var value = _reportData.Images.FirstOrDefault(x => x.Name == examData.Id);

                var exist = _reportData.ExamDatas.Any(v => v.Id == examData.Id);
                if (!exist)
                {
                    _reportData.ExamDatas.Add(examData);
                }

                if (value != null)
                {
                    updated = true;
                    value.ImageBuffer = new ByteBuffer(examData.PreviewImageBytes);
                }
            }

            if (updated)
            {
                Initialize();
            }
        }
        #endregion

        public void SetReportElementValue(IElementValue elementValue)
        {
            _elementValue = elementValue;

            // Covers top-level exams and the exams of each group's direct child groups; exams in
            // child groups of child groups are not included.
            var exams = Groups.SelectMany(g => g.ExamDatas).ToList();
            exams.AddRange(Groups.SelectMany(g => g.ChildGroups).SelectMany(x => x.ExamDatas));

            foreach (var item in exams)
            {
                item.SetImageElementValue(elementValue);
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

        /// <summary>
        /// Removals are handled before additions. When grouping by application, the group is found
        /// by comparing the exam's Application to the group Description, ignoring case; otherwise
        /// the first group is used. The exam is looked up first among the group's own exams, then
        /// in its child groups.
        /// </summary>
        private void OnExamDataCollectionChanged(object sender, CollectionChangedArgs<ExamData> args)
        {
            try
            {
                if (args.RemovedItems != null)
                {
                    foreach (var item in args.RemovedItems)
                    {
                        var group = IssGroupbyApplication.Value ? Groups.FirstOrDefault(x => string.Compare(x.Description, item.Application, StringComparison.OrdinalIgnoreCase) == 0) : Groups.FirstOrDefault();
                        var removed = group?.ExamDatas.FirstOrDefault(x => x.Id == item.Id);
                        if (removed == null && group?.ChildGroups != null)
                        {
                            if (group?.ChildGroups.Count() > 0)
                            {
                                ExamDataViewModel target = null;
                                foreach (var child in group?.ChildGroups)
                                {
                                    target = child.ExamDatas?.FirstOrDefault(x => x.Id == item.Id);
                                    if (target != null)
                                        break;
                                }

                                // An exam found in neither place is skipped, and the report images
                                // are left untouched.
                                if (target == null)
                                    continue;

                                // For a removal, the report image is matched by ExamDataId against
                                // the exam's ExamRecordId, and only the first match is removed.
                                var imageInfo = _reportData.Images.FirstOrDefault(i => i.ExamDataId == item.ExamRecordId);
                                if (imageInfo != null)
                                {
                                    _ = _reportData.Images.Remove(imageInfo);
                                }
                                // The group change is marshalled to the main dispatcher, so it
                                // runs on that thread whichever thread raised the event.
                                PlatformManager.MainDispatcher.Invoke(() =>
                                {
                                    group.RemoveExamData(target.GetExamData());
                                });

                                // The continue skips the top-level removal below, which applies
                                // only when the exam was found directly in the group.
                                continue;
                            }
                        }

                        if (removed != null)
                        {
                            var imageInfo = _reportData.Images.FirstOrDefault(i => i.ExamDataId == item.ExamRecordId);
                            if (imageInfo != null)
                            {
                                _ = _reportData.Images.Remove(imageInfo);
                            }
                            PlatformManager.MainDispatcher.Invoke(() =>
                                group.RemoveExamData(removed.GetExamData()));
                        }
                    }
                }

                if (args.AddedItems != null)
                {
                    AddItems(args.AddedItems);

                    // Only the view models of the newly added exams receive the stored element
                    // value here; exams already present are not touched.
                    if (_elementValue != null)
                    {
                        var addedItemIds = args.AddedItems.Select(i => i.Id);
                        var exams = Groups.SelectMany(g => g.ExamDatas).Where(d => addedItemIds.Contains(d.Id))
                            .ToList();
                        exams.AddRange(Groups.SelectMany(g => g.ChildGroups).SelectMany(x => x.ExamDatas).Where(v => addedItemIds.Contains(v.Id)));

                        foreach (var item in exams)
                        {
                            item.SetImageElementValue(_elementValue);
                        }
                    }

                    // Each added exam also becomes a Capture image in the report, and a missing
                    // preview gives an empty buffer.
                    var images = args.AddedItems.Select(i => new ImageInfo
                    {
                        ExamDataId = i.ExamRecordId,
                        ImageBuffer = new ByteBuffer(i.PreviewImageBytes ?? new byte[] { }),
                        Type = ImageType.Capture
                    });

                    _reportData.Images.AddRange(images);
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"RemoteTabItem refresh exam datas error {ex}");
            }
        }

        /// <summary>
        /// The result of the reload is not read here, and IsBusy is cleared in finally even when
        /// the call throws.
        /// </summary>
        private async void OnRefresh(object obj)
        {
            try
            {
                IsBusy = true;
                await ExamDataManager.GetSelectedExamDatasAsync(true);
            }
            catch (Exception exception)
            {
                Logger.WriteLineError($"RemoteImageTab OnRefresh ex:{exception}");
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
            // Grouping changed: groups are cleared and every current exam is re-added as if new;
            // the images this tab added for those exams are removed first so they are not doubled.
            var replayedIds = ExamDataManager.ExamDatas.Select(e => e.ExamRecordId).ToList();
            // ToList takes a snapshot first, so images can be removed from the collection while
            // looping over the matches.
            foreach (var staleImage in _reportData.Images.Where(i => i.Type == ImageType.Capture && replayedIds.Contains(i.ExamDataId)).ToList())
            {
                _reportData.Images.Remove(staleImage);
            }
            // A null removed list together with the manager's full exam list replays every exam as
            // an addition. This refills the cleared groups and adds a fresh Capture image for each
            // exam.
            OnExamDataCollectionChanged(null, new CollectionChangedArgs<ExamData>(null, ExamDataManager.ExamDatas));
        }

        /// <summary>
        /// Detaches from the report and manager events, whose handler lists otherwise still
        /// reference this tab.
        /// </summary>
        protected override void OnDispose()
        {
            _reportData.DataUpdated -= OnReportDataUpdated;
            ExamDataManager.ExamDataCollectionChanged -= OnExamDataCollectionChanged;
            ExamDataManager.ExamDataPreviewImageLoaded -= OnExamDataPreviewImageLoaded;

            base.OnDispose();
        }

    }
}
