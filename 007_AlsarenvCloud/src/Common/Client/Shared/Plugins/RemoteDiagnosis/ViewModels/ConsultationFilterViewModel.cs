/*
 * Backs a consultation record filter panel. Its keyword, date and time-type properties read and
 * write straight through to an IClientConsultationRecordFilter. The superior and lower hospital
 * lists are rebuilt as selectable options from that filter whenever it raises DataUpdated. Each
 * option's IsSelected change recomputes a joined summary string and the matching select-all flag.
 * Setting a select-all flag pushes its value to every option, with recomputation paused until the
 * loop ends. Reset restores the filter and reselects every option, and Dispose detaches the
 * handlers attached to the filter and the options.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Alsaren.IUS.Common.Client.Interfaces;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Shared.Common.Commands;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Common.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.RemoteConsultation;
using Alsaren.vCloud.Common.Client.Shared.Plugins.RemoteDiagnosis.Interfaces;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.RemoteDiagnosis.ViewModels
{
    /// <summary>
    /// One choice in the time-type list. IsCreateTime is copied into the filter when this choice is
    /// selected, and Description is the translated text shown for it.
    /// </summary>
    public class ConsultationTimeType
    {
        public bool IsCreateTime { get; set; }
        public string Description { get; set; }
        public ConsultationTimeType(bool isCreateTime, string description)
        {
            IsCreateTime = isCreateTime;
            Description = description;
        }
    }

    public class ConsultationFilterViewModel : 
        ViewModel, 
        IConsultationFilterViewModel
    {
        private readonly IPlatformManager _platformManager;
        /// <summary>
        /// Keyword, StartTime and EndTime keep no fields of their own and read and write this
        /// filter directly.
        /// </summary>
        private IClientConsultationRecordFilter _appointmentFilter;

        private bool _selectAllSuperiorHospitals;
        /// <summary>
        /// While false, SetSelectedSuperiorHospitals and SetSelectedLowerHospitals do nothing. The
        /// select-all setters clear it during their loops so the summary is rebuilt once afterwards
        /// instead of once per option.
        /// </summary>
        private bool _raiseOptionPropertyChanged;
        private bool _selectAllLowerHospitals;
        private string _selectedSuperiorHospitals;
        private string _selectedLowerHospitals;

        private ConsultationTimeType _selectedTimeType;
        public ButtonCommand ResetCommand { get; }

        public System.Windows.Input.ICommand CloseFilterCommand { get; }

        public DateTime StartTime
        {
            get => _appointmentFilter.StartDateTime;
            set
            {
                if (_appointmentFilter.StartDateTime != value)
                {
                    _appointmentFilter.StartDateTime = value;
                    OnPropertyChanged(() => StartTime);
                }
            }
        }

        public DateTime EndTime
        {
            get => _appointmentFilter.EndDateTime;
            set
            {
                if (_appointmentFilter.EndDateTime != value)
                {
                    // Stores the chosen day moved to its last second, so a value at midnight
                    // becomes 23:59:59 of that day and the range covers the whole end date; the
                    // getter returns this adjusted value.
                    _appointmentFilter.EndDateTime = value.AddHours(23).AddMinutes(59).AddSeconds(59);
                    OnPropertyChanged(() => EndTime);
                }
            }
        }

        public ObservableCollection<OrganizationOptionViewModel> SuperiorHospitals { get; private set; }
        public ObservableCollection<OrganizationOptionViewModel> LowerHospitals { get; private set; }

        public IEnumerable<ConsultationTimeType> QueryTimeType { get; private set; }
        public ConsultationTimeType SelectedTimeType
        {
            get => _selectedTimeType;
            set
            {
                if (_selectedTimeType != value)
                {
                    _selectedTimeType = value;
                    // Writes the choice into the filter: false means consultation time and true
                    // means application time, as paired in the constructor's list.
                    _appointmentFilter.IsCreateTime = value.IsCreateTime;
                    OnPropertyChanged(() => SelectedTimeType);
                }
            }
        }

        public bool IsBusy { get; set; }

        public string Keyword
        {
            get => _appointmentFilter.Keyword;
            set
            {
                if (_appointmentFilter.Keyword != value)
                {
                    _appointmentFilter.Keyword = value;
                    OnPropertyChanged(() => Keyword);
                }
            }
        }

        public bool SelectAllSuperiorHospitals
        {
            get => _selectAllSuperiorHospitals;
            set
            {
                if (_selectAllSuperiorHospitals != value)
                {
                    // Paused so that each option's IsSelected change in the loop below does not
                    // rebuild the summary; after the loop the flag is restored and the summary is
                    // rebuilt once.
                    _raiseOptionPropertyChanged = false;

                    _selectAllSuperiorHospitals = value;

                    foreach (var option in SuperiorHospitals)
                    {
                        option.IsSelected = value;
                    }
                    OnPropertyChanged(() => SelectAllSuperiorHospitals);

                    _raiseOptionPropertyChanged = true;

                    SetSelectedSuperiorHospitals();
                }
            }
        }

        public bool SelectAllLowerHospitals
        {
            get => _selectAllLowerHospitals;
            set
            {
                if (_selectAllLowerHospitals != value)
                {
                    _raiseOptionPropertyChanged = false;

                    _selectAllLowerHospitals = value;

                    foreach (var option in LowerHospitals)
                    {
                        option.IsSelected = value;
                    }
                    OnPropertyChanged(() => SelectAllLowerHospitals);

                    _raiseOptionPropertyChanged = true;

                    SetSelectedLowerHospitals();
                }
            }
        }

        /// <summary>
        /// Descriptions of the selected superior options joined by SetSelectedSuperiorHospitals; it
        /// is empty when none are selected.
        /// </summary>
        public string SelectedSuperiorHospitals
        {
            get => _selectedSuperiorHospitals;
            private set
            {
                _selectedSuperiorHospitals = value;
                OnPropertyChanged(() => SelectedSuperiorHospitals);
            }
        }

        public string SelectedLowerHospitals
        {
            get => _selectedLowerHospitals;
            private set
            {
                _selectedLowerHospitals = value;
                OnPropertyChanged(() => SelectedLowerHospitals);
            }
        }

        public event EventHandler CheckedChanged;

        public ConsultationFilterViewModel(IClientConsultationRecordFilter appointmentFilter)
        {
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();

            // Must be true before UpdateHospitalData runs, or the first summaries and select-all
            // flags would not be computed.
            _raiseOptionPropertyChanged = true;

            // Initial select-all state; UpdateHospitalData overwrites it from the options'
            // IsSelected values when a list is not empty.
            _selectAllSuperiorHospitals = true;

            _selectAllLowerHospitals = true;

            // Assigned before SelectedTimeType is set below, since that setter writes into the
            // filter.
            _appointmentFilter = appointmentFilter;
            _appointmentFilter.DataUpdated += OnDataUpdated;

            ResetCommand = new ButtonCommand(OnResetCommand, "Reset");
            CloseFilterCommand = new RelayCommand(() => IsVisible = false);

            SuperiorHospitals = new ObservableCollection<OrganizationOptionViewModel>();
            LowerHospitals = new ObservableCollection<OrganizationOptionViewModel>();
            QueryTimeType = new List<ConsultationTimeType>()
            {
                new ConsultationTimeType(false, TranslateHelper.Translate("ConsultationTime")),
                new ConsultationTimeType(true, TranslateHelper.Translate("ApplicationTime"))
            };
            // Defaults to the first entry, consultation time, which also sets the filter's
            // IsCreateTime to false.
            SelectedTimeType = QueryTimeType.First();

            UpdateHospitalData();
        }

        private void OnDataUpdated(object sender, EventArgs e)
        {
            UpdateHospitalData();
        }

        /// <summary>
        /// Rebuilds both option lists from the filter's current hospitals. The Select queries are
        /// lazy, so the option objects are created inside the foreach loops, and each one gets its
        /// handler before it is added. Collection changes go through MainDispatcher.Invoke, so they
        /// happen on that dispatcher's thread no matter which thread raised DataUpdated.
        /// </summary>
        private void UpdateHospitalData()
        {
            var superiorHospitalOptions = _appointmentFilter.SuperiorHospitals.Select(h => new OrganizationOptionViewModel(h));
            var lowerHospitalOptions = _appointmentFilter.LowerHospitals.Select(h => new OrganizationOptionViewModel(h));

            _platformManager.MainDispatcher.Invoke(() => 
            {
                SuperiorHospitals.Clear();
                LowerHospitals.Clear();
            });

            foreach (var hospital in superiorHospitalOptions)
            {
                hospital.PropertyChanged += OnSuperiorHospitalPropertyChanged;
                _platformManager.MainDispatcher.Invoke(() =>
                {
                    SuperiorHospitals.Add(hospital);
                });
            }

            foreach (var hospital in lowerHospitalOptions)
            {
                hospital.PropertyChanged += OnLowerHospitalPropertyChanged;
                _platformManager.MainDispatcher.Invoke(() =>
                {
                    LowerHospitals.Add(hospital);
                });
            }

            // Recomputes both summaries and select-all flags for the new options.
            SetSelectedLowerHospitals();
            SetSelectedSuperiorHospitals();
        }

        private void OnSuperiorHospitalPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only IsSelected affects the summary; other property changes on an option are
            // ignored.
            if (e.PropertyName == "IsSelected")
            {
                SetSelectedSuperiorHospitals();
            }
        }

        private void OnLowerHospitalPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "IsSelected")
            {
                SetSelectedLowerHospitals();
            }
        }

        /// <summary>
        /// Keyword, StartTime and EndTime read from the filter, so after the filter resets they
        /// only need change notifications.
        /// </summary>
        private void OnResetCommand(object obj)
        {
            _appointmentFilter.Reset();

            OnPropertyChanged(() => Keyword);
            OnPropertyChanged(() => StartTime);
            OnPropertyChanged(() => EndTime);

            SelectedTimeType = QueryTimeType.First();

            // Each IsSelected change fires the option handler, which rebuilds the summary and the
            // select-all flag, so for non-empty lists both flags end up true after the last
            // option.
            foreach (var hospital in SuperiorHospitals)
            {
                hospital.IsSelected = true;
            }

            foreach (var hospital in LowerHospitals)
            {
                hospital.IsSelected = true;
            }
        }

        /// <summary>
        /// Builds the summary from the selected options' descriptions. For example, with A selected
        /// and B not, the result is "A" and the select-all flag is false. The backing field is set
        /// directly because the SelectAllSuperiorHospitals setter would push the value back to
        /// every option. An empty list leaves the flag unchanged.
        /// </summary>
        private void SetSelectedSuperiorHospitals()
        {
            if (_raiseOptionPropertyChanged)
            {
                var selected = SuperiorHospitals.Where(o => o.IsSelected).Select(o => o.Description);
                SelectedSuperiorHospitals = string.Join("；", selected);

                if (SuperiorHospitals.Count > 0)
                {
                    _selectAllSuperiorHospitals = SuperiorHospitals.All(o => o.IsSelected);
                    OnPropertyChanged(() => SelectAllSuperiorHospitals);
                }
            }
        }

        /// <summary>
        /// Works the same as SetSelectedSuperiorHospitals for the lower hospital list and uses the
        /// same full-width semicolon separator.
        /// </summary>
        private void SetSelectedLowerHospitals()
        {
            if (_raiseOptionPropertyChanged)
            {
                var selected = LowerHospitals.Where(o => o.IsSelected).Select(o => o.Description);
                SelectedLowerHospitals = string.Join("；", selected);

                if (LowerHospitals.Count > 0)
                {
                    _selectAllLowerHospitals = LowerHospitals.All(o => o.IsSelected);
                    OnPropertyChanged(() => SelectAllLowerHospitals);
                }
            }
        }

        #region IViewModel

        public event EventHandler ClosedRequest;

        public bool CanLeave()
        {
            return true;
        }

        #endregion

        /// <summary>
        /// Without this, the filter's DataUpdated event keeps this view model reachable and the
        /// options keep calling its handlers.
        /// </summary>
        public void Dispose()
        {
            _appointmentFilter.DataUpdated -= OnDataUpdated;

            foreach (var hospital in SuperiorHospitals)
            {
                hospital.PropertyChanged -= OnSuperiorHospitalPropertyChanged;
            }

            foreach (var hospital in LowerHospitals)
            {
                hospital.PropertyChanged -= OnLowerHospitalPropertyChanged;
            }
        }
    }
}
