/*
 * Tab that lists the exam and exercise distributions held by the teaching manager, mirrored into
 * DistributionRecords through two manager events. Refresh and ShowMore only ask the manager for
 * records from an offset. Rows are added, replaced or removed only by the two event handlers.
 * Revert deletes a distribution after a yes/no confirmation, but only if it has not started yet;
 * the row itself is not removed there.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Alsaren.IUS.Common.Args;
using Alsaren.IUS.Common.Client.Enums;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Common.ViewModels;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Teaching;

namespace Alsaren.vCloud.Common.Client.Plugins.Teaching.ViewModels
{
    public class DistributedExamListViewModel : TabItemViewModel
    {
        #region Private Fields
        private readonly ITeachingManager _teachingManager;
        private readonly IUIManager _uIManager;
        /// <summary>
        /// Tracks whether any row exists. Only the collection-changed handler updates it; record
        /// updates, Refresh and Clear leave it as it was.
        /// </summary>
        private bool _containDatas;
        #endregion

        #region Props
        public ObservableCollection<DistributionRecordViewModel> DistributionRecords { get; set; }
        public ButtonCommand ShowMoreCommand { get; set; }
        public ButtonCommand RevertCommand { get; set; }
        public bool ContainDatas
        {
            get => _containDatas;
            set
            {
                if (_containDatas != value)
                {
                    _containDatas = value;
                    OnPropertyChanged(() => ContainDatas);
                }
            }
        }
        #endregion

        #region Ctor
        public DistributedExamListViewModel() : base(string.Empty)
        {
            _teachingManager = AppManager.Instance.GetManager<ITeachingManager>();
            _uIManager = AppManager.Instance.GetManager<IUIManager>();
            DistributionRecords = new ObservableCollection<DistributionRecordViewModel>();
            ShowMoreCommand = new ButtonCommand(OnExecuteShowMore, TranslateHelper.Translate("ShowMoreMessage"));
            RevertCommand = new ButtonCommand(OnExecuteRevert, TranslateHelper.Translate("Revert"));

            if (_teachingManager != null)
            {
                // These two events are the only source of rows in this class.
                _teachingManager.DistributionRecordCollectionChanged += OnDistributionRecordsCollectionChanged;
                _teachingManager.DistributionRecordUpdated += OnDistributionRecordUpdated;
            }
        }
        #endregion

        #region Event Handler
        /// <summary>
        /// Replaces a row with a matching Id in place, so its position is kept. For example, an
        /// update for the third row removes it and inserts the new view model at index 2. An
        /// unknown Id gives a null vm, IndexOf returns -1, and the record is appended instead.
        /// </summary>
        private void OnDistributionRecordUpdated(object sender, DistributionRecord record)
        {
            var vm = DistributionRecords.FirstOrDefault(a => a.Id == record.Id);
            int index = DistributionRecords.IndexOf(vm);
            if (index >= 0)
            {
                DistributionRecords.Remove(vm);
                DistributionRecords.Insert(index, new DistributionRecordViewModel(record));
            }
            else
            {
                DistributionRecords.Add(new DistributionRecordViewModel(record));
            }
        }
        private void OnDistributionRecordsCollectionChanged(object sender, CollectionChangedArgs<DistributionRecord> args)
        {
            if (args.RemovedItems != null)
            {
                foreach (var item in args.RemovedItems)
                {
                    // If no row has this Id, FirstOrDefault returns null and Remove returns false,
                    // so unknown ids are ignored.
                    DistributionRecords.Remove(DistributionRecords.FirstOrDefault(a => a.Id == item.Id));
                }
            }

            if (args.AddedItems != null)
            {
                foreach (var item in args.AddedItems)
                {
                    // Additions are appended without any check for duplicates.
                    DistributionRecords.Add(new DistributionRecordViewModel(item));
                }
            }
            ContainDatas = DistributionRecords.Count > 0;
        }
        /// <summary>
        /// The command parameter is the record id as text. A null or empty id is ignored, and so is
        /// an id with no matching row.
        /// </summary>
        private async void OnExecuteRevert(object obj)
        {
            if (obj != null && !string.IsNullOrEmpty(obj.ToString()))
            {
                var id = obj.ToString();
                var vm = DistributionRecords.FirstOrDefault(a => a.Id == id);
                if (vm != null)
                {
                    var typeName = vm.IsExercises ? TranslateHelper.Translate("Exercises") : TranslateHelper.Translate("Examination");
                    // A distribution whose StartTime is already before the local current time
                    // cannot be reverted; only a hint naming its kind is shown.
                    if (vm.StartTime < DateTime.Now)
                    {
                        _uIManager.ShowHintMessage(string.Format(TranslateHelper.Translate("RevertDistributionLateMessage"), typeName));
                    }
                    else
                    {
                        if (MessageBoxResult.Yes == _uIManager.ShowMessageBox("Warning",
                                                                              string.Format(TranslateHelper.Translate("ConfirmRevertDistributionMessage"), typeName),
                                                                              MessageBoxButtonEnum.YesNo))
                        {
                            // Only a true result shows the success hint; the row stays until the
                            // manager's events remove it.
                            if (await _teachingManager.DeleteDistributionRecord(id))
                            {
                                _uIManager.ShowHintMessage("RevertSuccess");
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// The offset is the current row count, so with 30 rows shown the manager is asked for
        /// records from 30 onward.
        /// </summary>
        private async void OnExecuteShowMore(object obj)
        {
            try
            {
                IsBusy = true;
                await _teachingManager.GetDistributionRecords(DistributionRecords.Count);
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Get DistributionRecords failed, ex:{ex}");
            }
            finally
            {
                IsBusy = false;
            }
        }
        #endregion
        /// <summary>
        /// Clears the rows and requests from offset 0. ContainDatas keeps its old value until the
        /// next collection-changed event.
        /// </summary>
        public async void Refresh()
        {
            try
            {
                IsBusy = true;
                DistributionRecords.Clear();
                await _teachingManager.GetDistributionRecords(0);
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Get DistributionRecords failed, ex:{ex}");
            }
            finally
            {
                IsBusy = false;
            }
        }
        /// <summary>
        /// Only empties the rows; ContainDatas keeps its last value.
        /// </summary>
        public void Clear()
        {
            DistributionRecords.Clear();
        }
    }
}
