/*
 * Holds the line, pie and column chart series for a statistics chart, along with axis headers and
 * y-axis scaling, and raises property-change notifications so a bound view redraws. Update
 * replaces all three series with new collections built from a DataStatisticsChartModel. When the
 * line series has values, Update also derives the y-axis Interval and LineMaximum from its largest
 * Ydata. The constructor starts with three empty series, and DoDispose empties the series the
 * properties hold at that time.
 */
using System.Collections.ObjectModel;
using System.Linq.Expressions;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Statistics.Models;
using System;
using System.Linq;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Statistics.ViewModels
{
    public class DataStatisticsChartViewModel : ViewModel
    {
        #region Filed
        private ObservableCollection<ChartModel> _lineChartData;
        private ObservableCollection<ChartModel> _pieChartData;
        private ObservableCollection<ChartModel> _columnChartData;
        private double? _linemaximum;
        private string _yHeader;
        private string _xHeader;
        private double? _interval;


        #endregion
        #region Property
        public string XHeader
        {
            get => _xHeader;
            set
            {
                if (_xHeader != value)
                {
                    _xHeader = value;
                    OnPropertyChanged(() => XHeader);
                }
            }
        }
        public string YHeader
        {
            get => _yHeader;
            set
            {
                if (_yHeader != value)
                {
                    _yHeader = value;
                    OnPropertyChanged(() => YHeader);
                }
            }
        }
        public double? LineMaximum
        {
            get => _linemaximum;
            set
            {
                if (_linemaximum != value)
                {
                    _linemaximum = value;
                    OnPropertyChanged(() => LineMaximum);
                }
            }
        }
        public double? Interval
        {
            get => _interval;
            set
            {
                if (_interval != value)
                {
                    _interval = value;
                    OnPropertyChanged(() => Interval);
                }
            }
        }

        public ObservableCollection<ChartModel> LineChartData
        {
            get => _lineChartData;
            set
            {
                // ObservableCollection does not override Equals, so this compares references.
                // Assigning a new collection always raises the change here, while adding to or
                // clearing the current one raises only the collection's own events. The same holds
                // for the pie and column setters.
                if (!Equals(_lineChartData, value))
                {
                    _lineChartData = value;
                    OnPropertyChanged(() => LineChartData);
                }
            }
        }

        public ObservableCollection<ChartModel> PieChartData
        {
            get => _pieChartData;
            set
            {
                if (!Equals(_pieChartData, value))
                {
                    _pieChartData = value;
                    OnPropertyChanged(() => PieChartData);
                }
            }
        }

        public ObservableCollection<ChartModel> ColumnChartData
        {
            get => _columnChartData;
            set
            {
                if (!Equals(_columnChartData, value))
                {
                    _columnChartData = value;
                    OnPropertyChanged(() => ColumnChartData);
                }
            }
        }
        #endregion

        #region Constructor
        public DataStatisticsChartViewModel()
        {
            _lineChartData = new ObservableCollection<ChartModel>();
            _columnChartData = new ObservableCollection<ChartModel>();
            _pieChartData = new ObservableCollection<ChartModel>();
        }
        #endregion

        #region  Public Method

      

        /// <summary>
        /// args and its three sequences must be non-null. Each sequence is copied into a new
        /// collection, so later changes to the model's sequences do not reach the view model.
        /// </summary>
        public void Update(DataStatisticsChartModel args)
        {
            LineChartData = new ObservableCollection<ChartModel>(args.LineChartData);
            PieChartData= new ObservableCollection<ChartModel>(args.PieChartData);
            ColumnChartData= new ObservableCollection<ChartModel>(args.ColumnChartData);


            // With an empty line series, Interval and LineMaximum keep whatever values an earlier
            // update left.
            if (args.LineChartData.Count() > 0)
            {
                var max = args.LineChartData.OrderByDescending(r => r.Ydata).FirstOrDefault().Ydata;
                // A peak of zero gets a fixed axis from 0 to 5 in steps of 1, and the scaling
                // below is skipped.
                if (max == 0)
                {
                    Interval = 1;
                    LineMaximum = 5;
                    return;
                }
                // Small peaks use a fifth of the peak, rounded up, as the step, plus one extra
                // step of headroom: a peak of 23 gives Interval 5 and LineMaximum 30.
                if (max < 50)
                {
                    Interval = Math.Ceiling((double)max / 5);
                    LineMaximum = Interval * 6;
                }
                else
                {
                    // Raises max/5 to the next multiple of 10, moving a full 10 when it is already
                    // one: a peak of 123 gives 24.6 + 5.4 = 30, and a peak of 100 gives 20 + 10 =
                    // 30.
                    Interval = Math.Ceiling((double)max / 5 + (10 - (double)max / 5 % 10));
                    // sub is the room that five steps leave above the peak. Under half a step adds
                    // a sixth step: a peak of 140 with Interval 30 leaves 10, below 15, so
                    // LineMaximum is 180, while a peak of 120 leaves 30, giving 150.
                    var sub = 5 * Interval - max;
                    if (sub < Interval / 2)
                        LineMaximum = Interval * 6;
                    else
                    {
                        LineMaximum = Interval * 5;
                    }

                }
            }

        }
        #endregion
        protected override void DoDispose()
        {
            LineChartData.Clear();
            PieChartData.Clear();
            ColumnChartData.Clear();
            base.DoDispose();
        }
    }
}
