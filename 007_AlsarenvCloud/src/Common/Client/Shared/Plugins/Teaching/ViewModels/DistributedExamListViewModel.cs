/*
 * Keeps a list of distribution records in sync with the teaching manager and lets the user load
 * more records or revert one. The manager owns the data: the fetch calls here only start a
 * request, and the results come back through the collection-changed and record-updated events,
 * which add, replace or remove row view models. Refresh clears the list before asking for records
 * from offset 0. Show-more asks again from the current row count, so each new batch is appended.
 * ContainDatas follows the row count only when the collection-changed event arrives.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;

using Alsaren.IUS.Common.Args;
using Alsaren.IUS.Common.Client.Enums;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Shared.Common.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Teaching;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Teaching.ViewModels
{
    public class DistributedExamListViewModel : TabItemViewModel
    {
        public ObservableCollection<DistributionRecordViewModel> DistributionRecords { get; set; }

        public ButtonCommand ShowMoreCommand { get; set; }

        public ButtonCommand RevertCommand { get; set; }

        private readonly ITeachingManager _teachingManager;

        private readonly IUIManager _uIManager;

        /// <summary>
        /// Backing field for ContainDatas; the setter raises change notification only when the
        /// value really changes.
        /// </summary>
        private bool _containDatas;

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

        public DistributedExamListViewModel() : base(string.Empty)
        {
            _teachingManager = AppManager.Instance.GetManager<ITeachingManager>();
            _uIManager = AppManager.Instance.GetManager<IUIManager>();
            DistributionRecords = new ObservableCollection<DistributionRecordViewModel>();

            ShowMoreCommand = new ButtonCommand(OnExecuteShowMore);

            RevertCommand = new ButtonCommand(OnExecuteRevert);

            if (_teachingManager != null)
            {
                // The handlers are attached only when a manager was found, so without one the list
                // stays empty.
                _teachingManager.DistributionRecordCollectionChanged += OnDistributionRecordsCollectionChanged;
                _teachingManager.DistributionRecordUpdated += OnDistributionRecordUpdated;
            }
        }

        /// <summary>
        /// Swaps in a new row view model for a record already shown, keeping its position. For
        /// example, if the record sits at index 3, it is removed and the new row goes back in at
        /// index 3. An id not yet in the list gives a null row and index -1, so the record is
        /// appended at the end instead.
        /// </summary>
        private void OnDistributionRecordUpdated(object sender, DistributionRecord record)
        {
            var old = DistributionRecords.FirstOrDefault(a => a.Id == record.Id);
            var index = DistributionRecords.IndexOf(old);
            if (index >= 0)
            {
                DistributionRecords.Remove(old);
                DistributionRecords.Insert(index, new DistributionRecordViewModel(record));
            }
            else
            {
                DistributionRecords.Add(new DistributionRecordViewModel(record));
            }
        }

        /// <summary>
        /// Applies a batch change from the manager, doing removals before additions. A removed id
        /// with no matching row makes Remove receive null, which removes nothing. Added records are
        /// always appended, so their order matches the manager's batches.
        /// </summary>
        private void OnDistributionRecordsCollectionChanged(object sender, CollectionChangedArgs<DistributionRecord> args)
        {
            if (args.RemovedItems != null)
            {
                foreach (var item in args.RemovedItems)
                {
                    DistributionRecords.Remove(DistributionRecords.FirstOrDefault(a => a.Id == item.Id));
                }
            }

            if (args.AddedItems != null)
            {
                foreach (var item in args.AddedItems)
                {
                    DistributionRecords.Add(new DistributionRecordViewModel(item));
                }
            }

            ContainDatas = DistributionRecords.Count > 0;
        }

        /// <summary>
        /// The command parameter is the record id as text. A distribution whose StartTime has
        /// already passed cannot be reverted and only gets a hint. Otherwise the user must confirm,
        /// and the manager deletes the record. The row itself is not removed here; that happens
        /// through the collection-changed event.
        /// </summary>
        private async void OnExecuteRevert(object obj)
        {
            if(obj != null && !string.IsNullOrEmpty(obj.ToString()))
            {
                var id = obj.ToString();
                var record = DistributionRecords.FirstOrDefault(a => a.Id == id);
                if(record != null)
                {
                    // The translated name ("Exercises" or "Examination") is put into both the late
                    // message and the confirmation message.
                    var name = record.IsExercises ? TranslateHelper.Translate("Exercises") : TranslateHelper.Translate("Examination");
                    if (record.StartTime < DateTime.Now)
                    {
                        _uIManager.ShowHintMessage(string.Format(TranslateHelper.Translate("RevertDistributionLateMessage"), name));
                    }
                    else
                    {
                        if (MessageBoxResult.Yes == _uIManager.ShowMessageBox("Warning", string.Format(TranslateHelper.Translate("ConfirmRevertDistributionMessage"), name), MessageBoxButtonEnum.YesNo))
                        {
                            var success = await _teachingManager.DeleteDistributionRecord(id);
                            if (success)
                            {
                                _uIManager.ShowHintMessage("RevertSuccess");
                            }
                        }
                    }
                }
            }
        }

        private async void OnExecuteShowMore(object obj)
        {
            try
            {
                IsBusy = true;
                // The row count is the offset, so with 20 rows shown the manager is asked for
                // records starting at 20.
                await _teachingManager.GetDistributionRecords(DistributionRecords.Count, null);
            }
            catch (Exception e)
            {
                Logger.WriteLineError(string.Format("Get DistributionRecords failed, ex:{0}", e));
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Clears the rows first so the records fetched from offset 0 do not duplicate rows already
        /// shown. IsBusy is reset in finally even if the fetch throws.
        /// </summary>
        public async void Refresh()
        {
            try
            {
                IsBusy = true;
                DistributionRecords.Clear();
                await _teachingManager.GetDistributionRecords(0, null);
            }
            catch (Exception e)
            {
                Logger.WriteLineError(string.Format("Get DistributionRecords failed, ex:{0}", e));
            }
            finally
            {
                IsBusy = false;
            }
        }

        public void Clear()
        {
            DistributionRecords.Clear();
        }
    }
}
