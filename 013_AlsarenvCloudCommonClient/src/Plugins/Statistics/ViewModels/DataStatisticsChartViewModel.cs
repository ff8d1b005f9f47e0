/*
 * Holds three chart series and the line chart's value-axis scaling for data binding, and each
 * setter raises a change notification only when the value actually differs. Update copies a
 * DataStatisticsChartModel into new collections and works out Interval and LineMaximum from the
 * largest line value. DoDispose empties whatever collections are held before the base disposal.
 */
namespace Alsaren.vCloud.Common.Client.Plugins.Statistics.ViewModels
{
    using global::System.Collections.ObjectModel;
    using global::System.Linq;

    using Alsaren.IUS.Common.Client.ViewModels;
    using Alsaren.vCloud.Common.Client.Plugins.Statistics.Models;

    public class DataStatisticsChartViewModel:ViewModel
    {

        private ObservableCollection<ChartModel> _lineChartData;
        private ObservableCollection<ChartModel> _pieChartData;
        private ObservableCollection<ChartModel> _columnChartData;
        private double? _linemaximum;
        private string _yHeader;
        private string _xHeader;
        private double? _interval;

        /// <summary>
        /// The collections start empty, so bindings and DoDispose never meet null before the first
        /// Update.
        /// </summary>
        public DataStatisticsChartViewModel()
        {
            _lineChartData = new ObservableCollection<ChartModel>();
            _columnChartData = new ObservableCollection<ChartModel>();
            _pieChartData = new ObservableCollection<ChartModel>();
        }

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

        /// <summary>
        /// The value-axis tick step; Update pairs it with LineMaximum so the axis spans five or six
        /// steps.
        /// </summary>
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
                if (_lineChartData != value)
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
                if (_pieChartData != value)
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
                if (_columnChartData != value)
                {
                    _columnChartData = value;
                    OnPropertyChanged(() => ColumnChartData);
                }
            }
        }

        public void Update(DataStatisticsChartModel args)
        {
            // Each series is replaced by a new collection rather than refilled, so its setter sees
            // a different instance and notifies once.
            LineChartData = new ObservableCollection<ChartModel>(args.LineChartData);
            PieChartData = new ObservableCollection<ChartModel>(args.PieChartData);
            ColumnChartData = new ObservableCollection<ChartModel>(args.ColumnChartData);
            // When the line series is empty, Interval and LineMaximum keep whatever values they
            // held before.
            if (args.LineChartData.Count() > 0)
            {
                // Ydata is read as an int here, and the sequence is known to be non-empty, so this
                // takes the item with the highest value.
                int max = args.LineChartData.OrderByDescending(r => r.Ydata).FirstOrDefault().Ydata;
                // An all-zero series still gets a visible axis of five unit steps.
                if (max == 0)
                {
                    Interval = 1;
                    LineMaximum = 5;
                }
                else if (max < 50)
                {
                    // Small maxima split into five rounded-up steps plus one spare step of
                    // headroom: max 23 gives Interval 5 and LineMaximum 30.
                    Interval = global::System.Math.Ceiling((double)max / 5);
                    LineMaximum = Interval * 6;
                }
                else
                {
                    // Moves max / 5 up to the next multiple of 10 strictly above it: max 145 gives
                    // 29 + 1 = 30, and max 100 gives 20 + 10 = 30, not 20.
                    Interval = global::System.Math.Ceiling((double)max / 5 + (10 - ((double)max / 5) % 10));

                    double IntervalMax = (double)Interval * 5;
                    double? MinMaxValue = IntervalMax - max;

                    // A sixth step is added only when the peak sits within half a step of the
                    // five-step top: max 145 leaves 150 - 145 = 5 < 15, so LineMaximum becomes
                    // 180, while max 100 leaves 50 and stays at 150.
                    if (MinMaxValue < (double)Interval / 2)
                    {
                        LineMaximum = Interval * 6;
                    }
                    else
                    {
                        LineMaximum = Interval * 5;
                    }
                }
            }
        }

        protected override void DoDispose()
        {
            LineChartData.Clear();
            PieChartData.Clear();
            ColumnChartData.Clear();

            base.DoDispose();
        }

    }
}
