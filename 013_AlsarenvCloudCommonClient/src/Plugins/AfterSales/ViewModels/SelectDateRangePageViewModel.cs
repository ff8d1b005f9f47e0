/*
 * Lets a user pick a time window by one of the DateType names or as a custom range, and reports it
 * through the DateRangeSelected event. Setting SelectDateType parses the name and recomputes
 * DateTimeFrom and DateTimeTo in UTC relative to now, and it shows the time picker only for the
 * custom range. ConfirmCommand validates the bounds, requests closing the page, then raises the
 * event with both bounds.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Common.ViewModels;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales;
using Alsaren.vCloud.Common.Client.Plugins.AfterSales.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.AfterSales.ViewModels
{
    public class SelectDateRangePageViewModel : BasePageViewModel, ISelectDateRangePageViewModel
    {
        #region private fields
        private DateTime _dateTimeFrom;
        private DateTime _dateTimeTo;
        private string _selectDateType;
        private bool _showTimePicker;
        #endregion

        #region public properties
        public DateTime DateTimeFrom
        {
            get => _dateTimeFrom;
            set
            {
                if (_dateTimeFrom != value)
                {
                    _dateTimeFrom = value;
                    OnPropertyChanged(() => DateTimeFrom);
                }
            }
        }

        public DateTime DateTimeTo
        {
            get => _dateTimeTo;
            set
            {
                if (_dateTimeTo != value)
                {
                    _dateTimeTo = value;
                    OnPropertyChanged(() => DateTimeTo);
                }
            }
        }

        public string SelectDateType
        {
            get => _selectDateType;
            set
            {
                if (_selectDateType != value)
                {
                    _selectDateType = value;
                    OnPropertyChanged(() => SelectDateType);
                    // Runs after the change notice and only when the value actually changed, so
                    // setting the same type again does not refresh the range to the current time.
                    OnSelectDateTypeChanged();
                }
            }
        }

        public bool ShowTimePicker
        {
            get => _showTimePicker;
            set
            {
                if (_showTimePicker != value)
                {
                    _showTimePicker = value;
                    OnPropertyChanged(() => ShowTimePicker);
                }
            }
        }

        /// <summary>
        /// The names offered for selection; SelectDateType must hold one of the DateType names, or
        /// the parse in OnSelectDateTypeChanged throws.
        /// </summary>
        public IReadOnlyList<string> Items { get; private set; }
        #endregion

        #region events
        public event EventHandler<SelectDateArgs> DateRangeSelected;
        #endregion

        #region commands
        public ButtonCommand ConfirmCommand { get; }
        #endregion

        #region ctor
        public SelectDateRangePageViewModel(bool isSonopost = false)
        {
            ConfirmCommand = new ButtonCommand(OnConfirm, "Confirm");
            // Goes through the setter, so the default 24 hour window is already computed when
            // construction finishes; the setter does not use Items, so setting it before Items is
            // fine.
            SelectDateType = DateType.LastInTwentyFourHours.ToString();
            // With isSonopost only two choices are offered, one week listed first; otherwise every
            // DateType name is offered in declaration order.
            if (isSonopost)
            { Items = new[] { DateType.LastInOneWeek.ToString(), DateType.LastInTwentyFourHours.ToString() }; }
            else
            { Items = Enum.GetNames(typeof(DateType)); }
        }
        #endregion

        #region private methods
        private void OnSelectDateTypeChanged()
        {
            // Enum.Parse here is case-sensitive and throws on a string that is not a DateType
            // name, or on null.
            DateType type = (DateType)Enum.Parse(typeof(DateType), _selectDateType);
            switch (type)
            {
                case DateType.All:
                    // DateTime.MinValue as the start leaves no lower bound. In the bounded cases
                    // UtcNow is read separately for each bound, so the span can differ from
                    // exactly N days by the ticks between reads; for example, LastInOneWeek with
                    // To at 10:00 UTC gives From at about 10:00 UTC seven days earlier.
                    DateTimeTo = DateTime.UtcNow;
                    DateTimeFrom = DateTime.MinValue;
                    ShowTimePicker = false;
                    break;
                case DateType.LastInOneMonth:
                    DateTimeTo = DateTime.UtcNow;
                    DateTimeFrom = DateTime.UtcNow - TimeSpan.FromDays(30);
                    ShowTimePicker = false;
                    break;
                case DateType.LastInOneWeek:
                    DateTimeTo = DateTime.UtcNow;
                    DateTimeFrom = DateTime.UtcNow - TimeSpan.FromDays(7);
                    ShowTimePicker = false;
                    break;
                case DateType.LastInTwentyFourHours:
                    DateTimeTo = DateTime.UtcNow;
                    DateTimeFrom = DateTime.UtcNow - TimeSpan.FromDays(1);
                    ShowTimePicker = false;
                    break;
                // Starts from the same 24 hour window as LastInTwentyFourHours but shows the time
                // picker so the user can edit both bounds.
                case DateType.CustomTimeRange:
                    DateTimeTo = DateTime.UtcNow;
                    DateTimeFrom = DateTime.UtcNow - TimeSpan.FromDays(1);
                    ShowTimePicker = true;
                    break;
                default:
                    break;
            }
        }

        private void OnDateRangeSelected(SelectDateArgs args)
        {
            DateRangeSelected?.Invoke(this, args);
        }
        private void OnConfirm(object obj)
        {
            var manager = AppManager.Instance.GetManager<IUIManager>();
            //验证
            if(DateTimeTo > DateTime.UtcNow)
            {
                manager.ShowHintMessage("EndTimeShouldbeLessThanCurrentTime");
                return;
            }
            // Requires a strictly earlier start, so equal bounds are rejected. Close is requested
            // before the event is raised, so handlers run after the page has asked to close.
            if (DateTimeFrom < DateTimeTo)
            {
                SelectDateArgs args = new SelectDateArgs(DateTimeFrom, DateTimeTo);
                OnClosedRequest();
                OnDateRangeSelected(args);
            }
            else
            {
                manager.ShowHintMessage("StartShouldbeLessThanEndtime");
            }
        }
        #endregion
    }
}
