/*
 * Lets the user pick a time span, either one of the DateType presets or a custom range, and on
 * confirmation checks it against the current UTC time before raising DateRangeSelected with the
 * two bounds. Choosing a preset through SelectDateType recomputes DateTimeFrom, DateTimeTo and
 * whether the time pickers are shown. Items lists the preset names the view offers. ConfirmCommand
 * runs the checks, asks the page to close and only then raises the event.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.AfterSales;
using Alsaren.vCloud.Common.Client.Shared.Plugins.AfterSales.Interfaces;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.AfterSales.ViewModels
{
    public class SelectDateRangePageViewModel : BasePageViewModel, ISelectDateRangePageViewModel
    {
        private DateTime _dateTimeFrom;
        private DateTime _dateTimeTo;
        private string _selectDateType;
        private bool _showTimePicker;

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

        /// <summary>
        /// The setter raises the change and then recomputes the range. The value must be a DateType
        /// name, because OnSelectDateTypeChanged parses it with Enum.Parse, which throws for any
        /// other text.
        /// </summary>
        public string SelectDateType
        {
            get => _selectDateType;
            set
            {
                if (_selectDateType != value)
                {
                    _selectDateType = value;
                    OnPropertyChanged(() => SelectDateType);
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

        public IReadOnlyList<string> Items { get; private set; }

        public event EventHandler<SelectDateArgs> DateRangeSelected;

        public ButtonCommand ConfirmCommand { get; }

        /// <summary>
        /// SelectDateType is set before Items, so the dates already hold the last 24 hours when the
        /// page opens. With isSonopost true, only the one-week and 24-hour presets are offered;
        /// otherwise every DateType name is.
        /// </summary>
        public SelectDateRangePageViewModel(bool isSonopost = false)
        {
            ConfirmCommand = new ButtonCommand(OnConfirm, "Confirm");
            SelectDateType = DateType.LastInTwentyFourHours.ToString();
            if (isSonopost)
            {
                Items = new[] { Enum.GetName(typeof(DateType), DateType.LastInOneWeek), Enum.GetName(typeof(DateType), DateType.LastInTwentyFourHours) };
            }
            else
            {
                Items = Enum.GetNames(typeof(DateType));
            }
        }

        /// <summary>
        /// Each preset ends at the current UTC time and starts a fixed span earlier; at 12:00 UTC,
        /// LastInOneWeek starts at 12:00 UTC seven days before. All starts at DateTime.MinValue.
        /// CustomTimeRange seeds the last 24 hours but turns on ShowTimePicker so both ends can be
        /// edited. UtcNow is read again for the start after the end is set, so the span can be
        /// shorter than nominal by the time between the two reads.
        /// </summary>
        private void OnSelectDateTypeChanged()
        {
            var type = (DateType)Enum.Parse(typeof(DateType), _selectDateType);
            switch (type)
            {
                case Managers.Interfaces.Data.AfterSales.DateType.All:
                    DateTimeTo = DateTime.UtcNow;
                    DateTimeFrom = DateTime.MinValue;
                    ShowTimePicker = false;
                    break;
                case Managers.Interfaces.Data.AfterSales.DateType.LastInOneMonth:
                    DateTimeTo = DateTime.UtcNow;
                    DateTimeFrom = DateTime.UtcNow - TimeSpan.FromDays(30);
                    ShowTimePicker = false;
                    break;
                case Managers.Interfaces.Data.AfterSales.DateType.LastInOneWeek:
                    DateTimeTo = DateTime.UtcNow;
                    DateTimeFrom = DateTime.UtcNow - TimeSpan.FromDays(7);
                    ShowTimePicker = false;
                    break;
                case Managers.Interfaces.Data.AfterSales.DateType.LastInTwentyFourHours:
                    DateTimeTo = DateTime.UtcNow;
                    DateTimeFrom = DateTime.UtcNow - TimeSpan.FromDays(1);
                    ShowTimePicker = false;
                    break;
                case Managers.Interfaces.Data.AfterSales.DateType.CustomTimeRange:
                    DateTimeTo = DateTime.UtcNow;
                    DateTimeFrom = DateTime.UtcNow - TimeSpan.FromDays(1);
                    ShowTimePicker = true;
                    break;
            }
        }

        private void OnDateRangeSelected(SelectDateArgs args)
        {
            DateRangeSelected?.Invoke(this, args);
        }

        /// <summary>
        /// An end later than now is rejected first, and then the start must be strictly before the
        /// end, so equal bounds are rejected too. For example, From 10:00 with To 09:00 on the same
        /// day shows the start-before-end hint. A preset keeps the end time it had when it was
        /// chosen, which is already past when Confirm is pressed, so it passes the first check.
        /// </summary>
        private void OnConfirm(object obj)
        {
            var uiManager = AppManager.Instance.GetManager<IUIManager>();
            if (DateTimeTo > DateTime.UtcNow)
            {
                uiManager.ShowHintMessage("EndTimeShouldbeLessThanCurrentTime");
            }
            else if (DateTimeFrom < DateTimeTo)
            {
                var arg = new SelectDateArgs(DateTimeFrom, DateTimeTo);
                // The page is asked to close before subscribers receive the range.
                OnClosedRequest();
                OnDateRangeSelected(arg);
            }
            else
            {
                uiManager.ShowHintMessage("StartShouldbeLessThanEndtime");
            }
        }
    }
}
