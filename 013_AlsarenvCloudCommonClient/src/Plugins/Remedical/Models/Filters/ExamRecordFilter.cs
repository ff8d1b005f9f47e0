/*
 * Exam record filter that adds a record-state choice, an assigned-to-me flag and custom labels to
 * the assigned-terminals filter it extends, and takes its default start and end times from a
 * system search-interval parameter. The constructor gets that parameter from the system manager
 * and subscribes to its change event, and Dispose removes the subscription. Whenever the parameter
 * changes, the time range is recomputed and the filter is re-run through InternalExecute; changing
 * ExamRecordState also re-runs it.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Common.Models;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.IUS.Common.Setting.ConfigModel.Parameters;

namespace Alsaren.vCloud.Common.Client.Plugins.Remedical.Models.Filters
{
    internal class ExamRecordFilter : AssignedTerminalsFilter, IExamRecordWithLabelsFilter
    {

        #region Fields

        public RecordFilterType _examRecordState;

        public EnumStringParameter _searchInterval;
        #endregion Fields

        #region Public Properties

        public bool AssignedToMe { get; set; }

        public RecordFilterType ExamRecordState
        {
            get => _examRecordState;
            set
            {
                // Re-running only on a real change avoids a redundant query when the same state is
                // assigned again.
                if (_examRecordState != value)
                {
                    _examRecordState = value;
                    InternalExecute();
                }
            }
        }
        public IReadOnlyList<string> CustomLabels { get; set; }

        #endregion Public Properties

        #region Constructors

        public ExamRecordFilter()
        {
            var systemManager = AppManager.Instance.GetManager<ISystemManager>();
            _searchInterval = systemManager.GetParameter<EnumStringParameter>(nameof(SearchInterval));
            _searchInterval.ValueChanged += OnSearchIntervalValueChanged;
            // Assigning the field rather than the property sets the starting state without
            // triggering InternalExecute during construction.
            _examRecordState = RecordFilterType.All;
        }

        #endregion Constructors

        #region Public Methods

        public void OnSearchIntervalValueChanged(object sender,
            EventArgs eventArgs)
        {
            SetDefaultTimeRangeFromSystem();
            InternalExecute();
        }

        #endregion Public Methods


        #region Protected Methods

        private void SetDefaultTimeRangeFromSystem()
        {
            // If the parameter's text doesn't parse as a SearchInterval, StartTime and EndTime are
            // left unchanged; parsed values matched by no case keep interval 1.
            if (Enum.TryParse(_searchInterval.Value, out Alsaren.IUS.Common.Setting.ConfigModel.Parameters.SearchInterval value))
            {
                var interval = 1;
                switch (value)
                {
                    case Alsaren.IUS.Common.Setting.ConfigModel.Parameters.SearchInterval.OneWeek:
                        interval = 7;
                        break;
                    case Alsaren.IUS.Common.Setting.ConfigModel.Parameters.SearchInterval.OneMonth:
                        interval = 30;
                        break;
                    case Alsaren.IUS.Common.Setting.ConfigModel.Parameters.SearchInterval.OneYear:
                        interval = 365;
                        break;
                    case Alsaren.IUS.Common.Setting.ConfigModel.Parameters.SearchInterval.ThreeYears:
                        interval = 365 * 3;
                        break;
                }

                var today = DateTime.Today;
                EndTime = new DateTime(today.Year, today.Month, today.Day, 23, 59, 59);
                // Example: OneWeek gives interval 7, so StartTime is midnight seven days ago and
                // EndTime is today at 23:59:59, covering eight calendar days; interval 1 means
                // today only.
                StartTime = interval > 1 ? today.AddDays(-interval) : today;
            }
        }

        protected override void SetDefaults()
        {
            SetDefaultTimeRangeFromSystem();
            AssignedToMe = false;
            base.SetDefaults();
        }

        public override void Dispose()
        {
            _searchInterval.ValueChanged -= OnSearchIntervalValueChanged;
            base.Dispose();
        }

        #endregion Protected Methods

    }
}
