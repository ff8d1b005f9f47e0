/*
 * Extends the assigned-terminals filter with four fixed date presets for statistics. Choosing a
 * preset writes its date type into the shared IDataStatisticsFilter and then recomputes StartTime
 * and EndTime in ChangeDate. The constructor fills the presets and selects the 7Days entry through
 * the property, so that same path runs once and a new filter starts on a range ending today. The
 * Custom preset turns on IsCustomize and resets both times to today, leaving the range to be
 * edited.
 */
using System;
using System.Collections.ObjectModel;
using Alsaren.vCloud.Common.Client.Common.ViewModels;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Plugins.Remedical.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Statistics.Models;
using Alsaren.IUS.Common.Client.Interfaces;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.ReportTemplate.ViewModel;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Storage;

namespace Alsaren.vCloud.Common.Client.Plugins.Statistics.ViewModels
{
    public class FilterViewModel : AssignedTerminalsFilterViewModel, IFilterPageViewModel
    {
        public IDataStatisticsFilter DataStatisticsFilter { get; set; }

        private ObservableCollection<DateInfoModel> _dateInfoModels;
        /// <summary>
        /// True only while the Custom preset is selected, as set by ChangeDate; a change
        /// notification is raised only when the value actually differs.
        /// </summary>
        public bool IsCustomize
        {
            get
            {
                return _isCustomize;
            }
            set
            {
                if (_isCustomize != value)
                {
                    _isCustomize = value;
                    OnPropertyChanged(() => IsCustomize);
                }
            }
        }

        public DateInfoModel SelectedDate
        {
            get
            {
                return _selectedDate;
            }
            set
            {
                if (_selectedDate != value)
                {
                    // The field is stored before ChangeDate runs because ChangeDate reads
                    // SelectedDate to pick the range. value.DateType is read with no null check,
                    // so a null selection throws here.
                    _selectedDate = value;
                    DataStatisticsFilter.StatisticsDateType = value.DateType;
                    ChangeDate();
                    OnPropertyChanged(() => SelectedDate);
                }
            }
        }

        public ObservableCollection<DateInfoModel> DateInfoModels
        {
            get
            {
                return _dateInfoModels;
            }
            set
            {
                if (_dateInfoModels != value)
                {
                    _dateInfoModels = value;
                }
            }
        }

        private bool _isCustomize;
        private DateInfoModel _selectedDate;

        /// <summary>
        /// DataStatisticsFilter has to be assigned before SelectedDate is set below, since the
        /// setter writes the date type into it.
        /// </summary>
        public FilterViewModel(IDataStatisticsFilter dataStatisticsFilter):base(dataStatisticsFilter)
        {
            DataStatisticsFilter = dataStatisticsFilter;
            _dateInfoModels = new ObservableCollection<DateInfoModel>();
            _dateInfoModels.Add(new DateInfoModel() { DateName = "Today", DateType = StatisticsDateType.Today });
            _dateInfoModels.Add(new DateInfoModel() { DateName = "7Days", DateType = StatisticsDateType.DateType7Days });
            _dateInfoModels.Add(new DateInfoModel() { DateName = "30Days", DateType = StatisticsDateType.DateType1Month });
            _dateInfoModels.Add(new DateInfoModel() { DateName = "UserDefined", DateType = StatisticsDateType.Custom });

            // Setting the property rather than the field makes the 7Days preset update the
            // filter's date type and the initial StartTime and EndTime.
            SelectedDate = _dateInfoModels[1];
        }

        public void ChangeDate()
        {
            // day stays 0 for Today and Custom; any date type outside the four cases also keeps 0
            // and leaves IsCustomize unchanged.
            int day=0;

            switch (SelectedDate.DateType)
            {
                case StatisticsDateType.Today:
                    day = 0;
                    IsCustomize = false;
                    break;
                    case StatisticsDateType.DateType7Days:
                    day = 6;
                    IsCustomize = false;
                    break;
                case StatisticsDateType.DateType1Month:
                    day = 29;
                    IsCustomize = false;
                    break;

                case StatisticsDateType.Custom:
                    IsCustomize = true;
                    break;
            }

            // Worked example: 7Days gives day 6, so StartTime is six days before today and the
            // inclusive span is seven days; 30Days gives day 29 for thirty days. The day > 1 test
            // sends both 0 cases to a single-day range starting and ending today.
            var now = DateTime.Today;
            EndTime = now;
            StartTime = day > 1 ? now.AddDays(-day) : now;
        }
        /// <summary>
        /// Always allows navigating away from the filter page.
        /// </summary>
        public bool CanLeave()
        {
            return true;
        }

        public event EventHandler ClosedRequest;

        public bool IsBusy { get; set; }
    }
}
