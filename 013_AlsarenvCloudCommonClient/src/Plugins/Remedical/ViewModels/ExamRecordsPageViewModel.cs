/*
 * Lets the user pick an exam record to share into a chat. The page loads records through the exam
 * record manager, filtered by keyword and paged by start index, and wraps each one as an
 * ExamRecordItem. Construction clears the manager's cache and starts a search at once. Search
 * replaces the list, while SearchMore appends only records whose Id is not already shown.
 * Selecting a record sends an ExamRecordMessageParameter for the chat table given to the
 * constructor and closes the page; both loaders toggle IsBusy on the main dispatcher and log
 * failures instead of throwing.
 */
using Alsaren.vCloud.Common.Client.Common.Commands;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Page;
using Alsaren.vCloud.Common.Client.Managers.vCloudClient;
using Alsaren.vCloud.Common.Client.Plugins.Remedical.Models;
using Alsaren.vCloud.Common.Client.Plugins.Remedical.Models.Filters;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Utilities;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.Remedical.ViewModels
{
    public class ExamRecordsPageViewModel : ModalPageViewModel, IExamRecordsPageViewModel
    {
        private readonly IExamRecordManager _examRecordManager;
        private readonly IPlatformManager _platformManager;
        private readonly IExamRecordWithLabelsFilter _examRecordFilter;
        private ExamRecordItem _selectedExamRecord;
        /// <summary>
        /// Chat table id given to the constructor; it is only read when a selection is turned into
        /// a message.
        /// </summary>
        string _chatTableId;

        private string _searchText;

        public FilterViewModel Filter { get; }

        public ObservableCollection<ExamRecordItem> ExamRecords { get; set; }

        public ButtonCommand SearchCommand { get; }

        public string SearchText
        {
            get { return _searchText; }
            set
            {
                _searchText = value;
                OnPropertyChanged(() => SearchText);
            }
        }

        public ExamRecordItem SelectedExamRecord
        {
            get { return _selectedExamRecord; }
            // Only a change of value acts, and a null value just clears the selection, so only
            // choosing a new, non-null record sends a message and closes the page.
            set
            {
                if (_selectedExamRecord != value)
                {
                    _selectedExamRecord = value;
                    OnPropertyChanged(() => SelectedExamRecord);

                    if (_selectedExamRecord != null)
                    {
                        var messageManager = AppManager.Instance.GetManager<IMessageManager>();
                        string examConnectId = _selectedExamRecord.ExamRecord.Id;
                        // The name taken here is the item's already permission-filtered name;
                        // semicolons in it become ampersands, and it passes through
                        // GetPatientInfoByUserPermission with -1 again before going into the
                        // message.
                        string _patientName = _selectedExamRecord.PatientName;
                        if (_patientName.Contains(";"))
                        {
                            _patientName = _patientName.Replace(";", "&");
                        }
                        string _orgnizationDescription = _selectedExamRecord.ExamRecord.OrgnizationDescription;
                        string _terminalDescription = _selectedExamRecord.ExamRecord.TerminalDescription;
                        var temp = ExamDataViewModel.GetPatientInfoByUserPermission(_patientName, -1);
                        // Each message gets a freshly generated id, and CloseCommand runs right
                        // after sending, so the page closes once a record is sent.
                        messageManager.SendMessage(new ExamRecordMessageParameter(IdHelper.Generate<string>(), _chatTableId, examConnectId, temp, _orgnizationDescription, _terminalDescription));
                        CloseCommand.Execute(null);
                    }
                }
            }
        }

        public ICommand ShowFilterDetailCommand { get; }

        public ButtonCommand SearchMoreCommand { get; }

        public ICommand FuzzySearchCommand { get; }

        public ExamRecordsPageViewModel(string chatTableId)
        {
            _chatTableId = chatTableId;
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            _examRecordManager = AppManager.Instance.GetManager<IExamRecordManager>();
            _examRecordManager.ClearCache();
            _examRecordFilter = new ExamRecordFilter();
            SearchCommand = new ButtonCommand(OnExecuteSearch, "Search");

            SearchMoreCommand = new ButtonCommand(OnExecuteSearchMore, "SearchMore");
            ShowFilterDetailCommand = new RelayCommand(()
                => { Filter.IsVisible = !Filter.IsVisible; });
            FuzzySearchCommand = new RelayCommand(OnFuzzySearch);

            // Seeds the list from whatever the manager holds right after ClearCache; the search
            // started below then clears and refills it.
            ExamRecords = new ObservableCollection<ExamRecordItem>(_examRecordManager.ExamRecords.Select(x => new ExamRecordItem(x)));
            Filter = new FilterViewModel(_examRecordFilter) { IsVisible = false };

            SearchLatestExamRecords();
        }

        public event EventHandler ExamRecordRefresh;
        private void OnExamRecordRefresh()
        {
            ExamRecordRefresh?.Invoke(this, EventArgs.Empty);
        }

        private void OnFuzzySearch()
        {
            OnExecuteSearch(null);
        }

        /// <summary>
        /// async void, so the catch block is the only place a failure is seen; it is logged there,
        /// and IsBusy is still reset in finally.
        /// </summary>
        private async void OnExecuteSearchMore(object o)
        {
            try
            {
                _platformManager.MainDispatcher.Invoke(() =>
                {
                    IsBusy = true;
                });
                // The next page starts after the records already shown: with 20 in the list,
                // StartIndex becomes 20. The filter still holds the Keyword set by the last
                // search.
                _examRecordFilter.StartIndex = ExamRecords.Count;
                await _examRecordManager.GetMoreExamReocordsAsync(_examRecordFilter);
                // Walks a copy of the manager's whole record list, not just the new page, and adds
                // only records whose Id is not yet in ExamRecords, so repeats are skipped and the
                // earlier order is kept.
                foreach (ExamRecord item in _examRecordManager.ExamRecords.ToList())
                {
                    if (!ExamRecords.Any(r => r.ExamRecord.Id == item.Id))
                    {
                        ExamRecords.Add(new ExamRecordItem(item));
                    }
                }
            }
            catch (global::System.Exception ex)
            {
                Logger.WriteLineError($"GetMoreExamReocords failed, ex:{ex}");
            }
            finally
            {
                _platformManager.MainDispatcher.Invoke(() =>
                {
                    IsBusy = false;
                });
            }
        }

        private void OnExecuteSearch(object o)
        {
            _examRecordFilter.Keyword = SearchText;
            SearchLatestExamRecords();
        }

        private async void SearchLatestExamRecords()
        {
            try
            {
                // ExamRecordRefresh is raised on the main dispatcher together with IsBusy, before
                // the request starts.
                _platformManager.MainDispatcher.Invoke(() =>
                {
                    IsBusy = true;
                    OnExamRecordRefresh();
                });
                var records = await _examRecordManager.GetExamRecordsAsync(_examRecordFilter);
                // The list is cleared only after the request returns, so when the request throws
                // the old records stay on screen.
                ExamRecords.Clear();
                foreach (ExamRecord item in records)
                {
                    ExamRecords.Add(new ExamRecordItem(item));
                }
            }
            catch (global::System.Exception ex)
            {
                Logger.WriteLineError($"SearchLatestExamRecords ex:{ex}");
            }
            finally
            {
                _platformManager.MainDispatcher.Invoke(() =>
                {
                    IsBusy = false;
                });
            }
        }

    }

    /// <summary>
    /// Display row for one ExamRecord, whose patient id and name pass through
    /// GetPatientInfoByUserPermission (with 3 and -1) rather than being shown raw.
    /// </summary>
    public class ExamRecordItem
    {
        public ExamRecord ExamRecord { get; }
        public string PatientId { get; }
        public string PatientName { get; }
        public string WhereFrom { get; }
        public DateTime CreateTime { get; }

        public ExamRecordItem(ExamRecord examRecord)
        {
            // When the current account has no feature named AIDiagnosis, HasCarotid3D is set to
            // false on the record before it is stored.
            if (examRecord.HasCarotid3D)
            {
                if (null == AppManager.Instance.GetManager<IAccountManager>().CurrentAccountDetail.Features.FirstOrDefault(x => x.Name == "AIDiagnosis"))
                {
                    examRecord.HasCarotid3D = false;
                }
            }
            ExamRecord = examRecord;
            PatientId = ExamDataViewModel.GetPatientInfoByUserPermission(examRecord.PatientId, 3);
            PatientName = ExamDataViewModel.GetPatientInfoByUserPermission(examRecord.PatientName, -1);
            WhereFrom = examRecord.WhereFrom;
            CreateTime = examRecord.CreateTime;
        }
    }

}
