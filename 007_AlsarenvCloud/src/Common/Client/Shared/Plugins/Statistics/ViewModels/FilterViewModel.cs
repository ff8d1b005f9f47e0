/*
 * Statistics filter view model that offers four date ranges and writes the chosen range type into
 * the statistics filter passed in. Choosing a range sets StartTime and EndTime from today, and
 * turns IsCustomize on only for the user-defined choice.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Statistics.ViewModels
{
	using Managers.Interfaces;
	using Models;
	using Common.ViewModels;
	using System;
	using System.Collections.ObjectModel;
	using ViewModels;
	using Alsaren.vCloud.Common.Client.Shared.Plugins.Remedical.Interfaces;
	using Alsaren.vCloud.Protocol.Infrastructures;
	using Xamarin.Forms;

	public class FilterViewModel : AssignedTerminalsFilterViewModel, IFilterPageViewModel
	{
		private ObservableCollection<DateInfoModel> _dateInfoModels = null;

		public IDataStatisticsFilter DataStatisticsFilter { get; set; }

		public event EventHandler ClosedRequest;

		/// <summary>
		/// The filter is also passed to the base, so both work on the same object. Selecting the
		/// seven-day entry here already runs ChangeDate and writes OneWeek into the filter.
		/// </summary>
		public FilterViewModel(IDataStatisticsFilter dataStatisticsFilter) : base(dataStatisticsFilter)
		{
			this.DataStatisticsFilter = dataStatisticsFilter;

			this._dateInfoModels = new ObservableCollection<DateInfoModel>();

			this._dateInfoModels.Add(new DateInfoModel { DateName = "Today", DateType = StatisticsDateType.Today });
			this._dateInfoModels.Add(new DateInfoModel { DateName = "7Days", DateType = StatisticsDateType.OneWeek });
			this._dateInfoModels.Add(new DateInfoModel { DateName = "30Days", DateType = StatisticsDateType.OneMonth });
			this._dateInfoModels.Add(new DateInfoModel { DateName = "UserDefined", DateType = StatisticsDateType.Customize });
			this.SelectedDate = this._dateInfoModels[1];
		}

		private bool _isCustomize ;

		public bool IsCustomize
		{
			get { return this._isCustomize; }
			set
			{
				if (this._isCustomize != value)
				{
					this._isCustomize = value;
					this.OnPropertyChanged(() => this.IsCustomize);
				}
			}
		}

		private DateInfoModel _selectedDate;

		public DateInfoModel SelectedDate
		{
			get { return this._selectedDate; }
			set
			{
				// value must not be null, because its DateType is read right after this check.
				if (this._selectedDate != value)
				{
					this._selectedDate = value;
					this.DataStatisticsFilter.StatisticsDateType = value.DateType;
					this.ChangeDate();
					this.OnPropertyChanged(() => this.SelectedDate);
				}
			}
		}

		public ObservableCollection<DateInfoModel> DateInfoModels
		{
			get { return this._dateInfoModels; }
			set
			{
				if (this._dateInfoModels != value)
					this._dateInfoModels = value;
			}
		}

		/// <summary>
		/// Counts days back from today, inclusive: 6 puts the start six days before today, a
		/// seven-day span, and 29 gives thirty days. Today and the user-defined choice leave days
		/// at 0, so both dates become today; the user-defined choice also sets IsCustomize.
		/// </summary>
		public void ChangeDate()
		{
			int days = 0;
			switch (this.SelectedDate.DateType)
			{
				case StatisticsDateType.Today:
					days = 0;
					this.IsCustomize = false;
					break;
				case StatisticsDateType.OneWeek:
					days = 6;
					this.IsCustomize = false;
					break;
				case StatisticsDateType.OneMonth:
					days = 29;
					this.IsCustomize = false;
					break;
				case StatisticsDateType.Customize:
					this.IsCustomize = true;
					break;
			}

			var dataTime = DateTime.Today;
			this.EndTime = dataTime;
			this.StartTime = days > 1 ? dataTime.AddDays(-days) : dataTime;
		}

		#region 加载通知

		public bool IsBusy { get; set; }

		public bool CanLeave()
		{
			return true;
		}

		#endregion
	}
}
