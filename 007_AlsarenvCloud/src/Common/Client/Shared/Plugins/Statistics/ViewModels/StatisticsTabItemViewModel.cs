/*
 * Abstract tab base for statistics pages. It keeps at most one of three chart kinds selected,
 * hands the statistics manager's shared filter to a FilterViewModel, and lets subclasses react
 * when the statistics type changes. Disposal releases the chart view model before the base cleanup
 * runs.
 */
namespace Alsaren.vCloud.Common.Client.Plugins.Statistics.ViewModels
{
	using Models;
	using Common.ViewModels;
    using Managers;
    using ViewModels;
	using Alsaren.IUS.Common.Client.ViewModels;
	using Alsaren.vCloud.Common.Client.Managers.Interfaces;
	using global::System.Collections.Generic;

	public abstract class StatisticsTabItemViewModel : TabItemViewModel
	{
		public readonly IDataStatisticsManager _dataStatisticsManager;
		private bool _isHomePage;
		private StatisticsTypeModel _selectStatisticsType;

		/// <summary>
		/// Setting any chart flag to true clears the other two through their setters, and the
		/// equality guard stops the chain after one step. Setting a flag to false turns no other
		/// flag on, so all three can be false. Line is on at start.
		/// </summary>
		public bool IsLineChart
		{
			get { return this._isLineChart; }
			set
			{
				if (this._isLineChart != value)
				{
					this._isLineChart = value;
					if (value)
					{
						this.IsColumChart = false;
						this.IsPieChart = false;
					}
					this.OnPropertyChanged(() => this.IsLineChart);
				}
			}
		}

		private bool _isLineChart = true;

		public bool IsColumChart
		{
			get { return this._isColumChart; }
			set
			{
				if (this._isColumChart != value)
				{
					this._isColumChart = value;
					if (value)
					{
						this.IsLineChart = false;
						this.IsPieChart = false;
					}
					this.OnPropertyChanged(() => this.IsColumChart);
				}
			}
		}

		private bool _isColumChart = false;

		public bool IsPieChart
		{
			get { return this._isPieChart; }
			set
			{
				if (this._isPieChart != value)
				{
					this._isPieChart = value;
					if (value)
					{
						this.IsLineChart = false;
						this.IsColumChart = false;
					}
					this.OnPropertyChanged(() => this.IsPieChart);
				}
			}
		}

		private bool _isPieChart = false;

		public bool CanPieChart
		{
			get { return this._canPieChart; }
			set
			{
				if (this._canPieChart != value)
				{
					this._canPieChart = value;
					this.OnPropertyChanged(() => this.CanPieChart);
				}
			}
		}

		private bool _canPieChart = true;

        public FilterViewModel Filter { get; }

        public bool IsHomePage
		{
			get { return this._isHomePage; }
			set
			{
				if (this._isHomePage != value)
				{
					this._isHomePage = value;
					this.OnPropertyChanged(() => this.IsHomePage);
				}
			}
		}

		/// <summary>
		/// UpdateChartData runs with the new value before the change notification is raised, so
		/// listeners are notified after the subclass has handled it.
		/// </summary>
		public StatisticsTypeModel SelectStatisticsType
		{
			get { return this._selectStatisticsType; }
			set
			{
				if (this._selectStatisticsType != value)
				{
					this._selectStatisticsType = value;
					this.UpdateChartData(value);
					this.OnPropertyChanged(() => this.SelectStatisticsType);
				}
			}
		}

		public DataStatisticsChartViewModel DataStatisticsViewModel { get; set; }

		public List<StatisticsTypeModel> StatisticsTypeList { get; set; }

		public ButtonCommand Refresh { get; set; }
		public ButtonCommand HomeCommand { get; set; }

		public ButtonCommand SwicthLineChart { get; set; }
		public ButtonCommand SwicthColumChart { get; set; }
		public ButtonCommand SwitchPieChart { get; set; }

        #region Constructor and Destructor

        /// <summary>
        /// The chart view model and the type list exist before the manager lookup. The manager must
        /// be available, because its filter is read immediately.
        /// </summary>
        public StatisticsTabItemViewModel(string description) : base(description)
        {
            this.DataStatisticsViewModel = new DataStatisticsChartViewModel();
            this.StatisticsTypeList = new List<StatisticsTypeModel>();

			this._dataStatisticsManager = AppManager.Instance.GetManager<IDataStatisticsManager>();

			// The filter view model writes into the manager's DataStatisticsFilter, so its range
			// choices, starting with OneWeek, reach the manager.
			this.Filter = new FilterViewModel(this._dataStatisticsManager.DataStatisticsFilter);
        }

        protected override void DoDispose()
        {
            this.DataStatisticsViewModel.Dispose();

			base.DoDispose();
        }

        /// <summary>
        /// Does nothing here; it is virtual so that a subclass can react to the selected type,
        /// which may be null.
        /// </summary>
        protected virtual void UpdateChartData(StatisticsTypeModel chartType)
		{
			
        }

        #endregion
    }
}
