/*
 * Fetches statistics from the server through a ClientLeaf connection and turns the replies into
 * chart models. GetServerData and GetServerTerminalData send a StatisticsCommonRequest and pass
 * every line/column series through HandleServerData, which picks hourly, daily, weekly, monthly or
 * yearly buckets from the filter's date type and range, then adds a zero row for each label
 * missing from each bucket; pie series are deserialized as sent. The report and remote-diagnosis
 * methods go through GetCommonApiDataAsync, which deserializes the reply's JSON into the requested
 * type. Initialize must supply the connection before any request, and Dispose clears it. Failures
 * are logged and come back as freshly constructed, empty results.
 */
using System;
using System.Globalization;
using System.Threading.Tasks;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Statistics.Models;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Network.Leaf;
using Alsaren.IUS.Common.Transfer;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.Statistics;
using Newtonsoft.Json;
using System.Linq;
using System.Collections.Generic;
using System.Collections.ObjectModel;
//统计类
namespace Alsaren.vCloud.Common.Client.Managers.vCloudClient
{
    /// <summary>
    /// The only state kept between calls is the two fields set by Initialize, but HandleTodayData
    /// writes EndTime back into the caller's filter object, so a filter passed in can change.
    /// </summary>
    public class DataStatistics : IDataStatistics
    {
        /// <summary>
        /// Every request is sent through this connection. It is null until Initialize and after
        /// Dispose; a null here throws inside each method's try, so callers simply get an empty
        /// result.
        /// </summary>
        private ClientLeaf _clientLeaf;
        private string _accountId;
        /// <summary>
        ///     public GetServerData API
        ///     获取统计数据
        /// </summary>
        /// <param name="dataStatisticsFilter"></param>
        /// <param name="statisticsProject"></param>
        /// <returns></returns>
        public async Task<DataStatisticsChartModel> GetServerData(IDataStatisticsFilter dataStatisticsFilter, StatisticsProject statisticsProject)
        {
            try
            {
                // The using block disposes the pooled request once the reply has been handled, and
                // also when an exception leaves the block.
                using (StatisticsCommonRequest request = MessagePool.GetMessage<StatisticsCommonRequest>())
                {
                    request.StartTime = dataStatisticsFilter.StartTime;
                    request.EndTime = dataStatisticsFilter.EndTime;
                    // The project enum is sent as its numeric value here, while
                    // GetServerReportsData sends the enum member's name instead.
                    request.StatisticsChartType = (int)statisticsProject;
                    request.TerminalIds = dataStatisticsFilter.TerminalIds;
                    request.StatisticsDateType = (int)dataStatisticsFilter.StatisticsDateType;
                    // The second argument is the timeout value handed to ClientLeaf.SendAsync; all
                    // four request paths in this class use the same 10000.
                    Message result = await _clientLeaf.SendAsync(request, 10000);
                    StatisticsCommonResult getCaseSuccess = StatisticsCommonResult.Convert(result);
                    // A null conversion gives a freshly constructed model, the same as a thrown
                    // exception.
                    if (getCaseSuccess != null)
                    {
                        IEnumerable<ChartModel> lineCoulmnData = HandleServerData(getCaseSuccess.LineResult, dataStatisticsFilter);
                        // The column chart and the line chart share one list instance, so mutating
                        // either series also changes the other.
                        DataStatisticsChartModel serverData = new DataStatisticsChartModel
                        {
                            ColumnChartData = lineCoulmnData,
                            LineChartData = lineCoulmnData,
                            PieChartData = JsonConvert.DeserializeObject<List<ChartModel>>(getCaseSuccess.PieResult),
                        };
                        return serverData;
                    }

                    return new DataStatisticsChartModel();
                }
            }
            catch (Exception ee)
            {
                Logger.WriteLineError($"GetStatisticsServerData Error:{ee}");
                return new DataStatisticsChartModel();
            }
        }
        /// <summary>
        ///     public GetServerTerminalData API
        ///     获取设备统计数据
        /// </summary>
        /// <param name="dataStatisticsFilter"></param>
        /// <param name="statisticsProject"></param>
        /// <returns></returns>
        public async Task<DataStatisticsTerminalDataModel> GetServerTerminalData(IDataStatisticsFilter dataStatisticsFilter, StatisticsProject statisticsProject)
        {
            try
            {
                using (StatisticsCommonRequest request = MessagePool.GetMessage<StatisticsCommonRequest>())
                {
                    request.StartTime = dataStatisticsFilter.StartTime;
                    request.EndTime = dataStatisticsFilter.EndTime;
                    request.StatisticsChartType = (int)statisticsProject;
                    request.TerminalIds = dataStatisticsFilter.TerminalIds;
                    request.StatisticsDateType = (int)dataStatisticsFilter.StatisticsDateType;
                    // This request also carries the current language, which GetServerData does not
                    // send.
                    request.LanguageType = TranslateHelper.CurrentLanguage;
                    Message result = await _clientLeaf.SendAsync(request, 10000);
                    StatisticsTerminalDataResult getCaseSuccess = StatisticsTerminalDataResult.Convert(result);
                    if (getCaseSuccess != null)
                    {
                        // The three series are padded in turn against the same filter. If the
                        // first call reaches HandleTodayData, it may set the filter's EndTime to
                        // the current time, and the later two calls then work with that value.
                        IEnumerable<ChartModel> videoPicLineColumnData = HandleServerData(getCaseSuccess.VideoPicLineColumnResult, dataStatisticsFilter);
                        IEnumerable<ChartModel> checkPointLineColumnData = HandleServerData(getCaseSuccess.CheckPointLineColumnResult, dataStatisticsFilter);
                        IEnumerable<ChartModel> categoryLineColumnData = HandleServerData(getCaseSuccess.CategoryLineColumnResult, dataStatisticsFilter);
                        // The pie series are not padded. A null JSON string makes
                        // DeserializeObject throw ArgumentNullException, which the catch below
                        // turns into an empty model.
                        DataStatisticsTerminalDataModel serverData = new DataStatisticsTerminalDataModel
                        {
                            VideoPicLineColumnChartData = videoPicLineColumnData,
                            VideoPicPieChartData = JsonConvert.DeserializeObject<ObservableCollection<ChartModel>>(getCaseSuccess.VideoPicPieResult),
                            CheckPointLineColumnChartData = checkPointLineColumnData,
                            CheckPointPieChartData = JsonConvert.DeserializeObject<ObservableCollection<ChartModel>>(getCaseSuccess.CheckPointPieResult),
                            CategoryLineColumnChartData = categoryLineColumnData,
                            CategoryPieChartData = JsonConvert.DeserializeObject<ObservableCollection<ChartModel>>(getCaseSuccess.CategoryPieResult),
                        };
                        return serverData;
                    }
                    return new DataStatisticsTerminalDataModel();
                }
            }
            catch (Exception ee)
            {
                Logger.WriteLineError($"GetStatisticsTerminalData Error:{ee}");
                return new DataStatisticsTerminalDataModel();
            }
        }

        /// <summary>
        /// Arrange server line data
        /// </summary>
        /// <param name="serverlineData"></param>
        /// <param name="dataStatisticsFilter"></param>
        /// <returns></returns>
        IEnumerable<ChartModel> HandleServerData(string serverlineData, IDataStatisticsFilter dataStatisticsFilter)
        {
            // A JSON "null" deserializes to a null list, and the GroupBy below then throws; the
            // callers' catch handles it.
            var lineData = JsonConvert.DeserializeObject<List<ChartModel>>(serverlineData);
            DateTime startTime = dataStatisticsFilter.StartTime;
            DateTime endTime = dataStatisticsFilter.EndTime;
            // This holds every distinct ChartLabel in order of first appearance. It is empty only
            // when the server sent no rows, and in that case each bucket gets a single zero row
            // with an empty label instead of one per label.
            var topFive = lineData.GroupBy(r => r.ChartLabel).Select(r => r.Key).ToList();
            switch (dataStatisticsFilter.StatisticsDateType)
            {
                case StatisticsDateType.Today:
                    return HandleTodayData(lineData, topFive, dataStatisticsFilter);
                case StatisticsDateType.OneWeek:
                    return HandleDaysData(lineData, topFive, dataStatisticsFilter);
                case StatisticsDateType.OneMonth:
                    return HandleWeeksData(lineData, topFive, dataStatisticsFilter);
                case StatisticsDateType.Customize:
                    // This counts calendar months and ignores the day of the month. For example,
                    // year difference 1 and month difference 1 give 1*12+1 = 13 > 12, so yearly
                    // buckets are used.
                    if ((endTime.Year - startTime.Year) * 12 + (endTime.Month - startTime.Month) > 12)
                        return HandleYearData(lineData, topFive, dataStatisticsFilter);
                    // TotalDays keeps the fraction, so a range of 31.5 days goes to monthly
                    // buckets, while exactly 31 days falls through to weekly.
                    if ((endTime - startTime).TotalDays > 31)
                        return HandleMonthsData(lineData, topFive, dataStatisticsFilter);
                    if ((endTime - startTime).TotalDays > 15 && (endTime - startTime).TotalDays <= 31)
                        return HandleWeeksData(lineData, topFive, dataStatisticsFilter);
                    // Ranges above 1 and up to 15 days get daily buckets. A range of 1 day or less
                    // falls through to hourly buckets.
                    if ((endTime - startTime).TotalDays > 1)
                        return HandleDaysData(lineData, topFive, dataStatisticsFilter);
                    return HandleTodayData(lineData, topFive, dataStatisticsFilter);
            }
            // Any other date type yields an empty collection rather than the server's rows.
            return new ObservableCollection<ChartModel>();
        }

        List<ChartModel> HandleTodayData(List<ChartModel> lineData, List<string> topFive, IDataStatisticsFilter dataStatisticsFilter)
        {
            // The hour of EndTime sets the number of hourly buckets, counting back to hour 0.
            int HaveIncludeData = dataStatisticsFilter.EndTime.Hour;
            // When the range ends today, buckets stop at the current hour. The filter's EndTime is
            // overwritten so that the labels below line up with that hour, and the change persists
            // on the caller's filter.
            if (dataStatisticsFilter.EndTime.Date == DateTime.Now.Date)
            {
                HaveIncludeData = DateTime.Now.Hour;
                dataStatisticsFilter.EndTime = DateTime.Now;
            }
            // For example, an end hour of 14 gives 15 iterations; at i = 5 the loop looks for hour
            // 9.
            for (int i = 0; i <= HaveIncludeData; i++)
            {
                //按条件获取数据
                var linedata1 = lineData.Where(r => r.Xdata == (HaveIncludeData - i).ToString());
                // Server rows carry the hour as a bare integer such as "9". linedata1 is a
                // deferred query, so each FirstOrDefault rescans lineData, including rows appended
                // earlier, which never match because they already hold "HH:00" text.
                if (topFive.Count > 0)
                {
                    foreach (var item in topFive)
                    {
                        var data = linedata1.FirstOrDefault(r => r.ChartLabel == item);
                        if (data == null)
                        {
                            // EndTime.AddHours(-i) falls on hour HaveIncludeData - i, so the
                            // padding row gets the same hour as the lookup. Rows are appended at
                            // the end, so the list is not in hour order.
                            lineData.Add(new ChartModel
                            {
                                Xdata = dataStatisticsFilter.EndTime.AddHours(-i).ToString("HH:00"),
                                Ydata = 0,
                                ChartLabel = item
                            });
                        }
                        else
                        {
                            // A found row is rewritten from "9" to "09:00" so that it shares the
                            // padding rows' text form. Non-numeric text throws here, and the
                            // callers' catch handles it.
                            data.Xdata = Convert.ToInt32(data.Xdata).ToString("D2") + ":00";
                        }

                    }
                }
                else if (linedata1.Count() == 0)
                {
                    // With no labels, lineData started empty and the padding rows never match the
                    // bare-hour lookup, so every hour gets one unlabeled zero row.
                    lineData.Add(new ChartModel
                    {
                        Xdata = dataStatisticsFilter.EndTime.AddHours(-i).ToString("HH:00"),
                        Ydata = 0,
                        ChartLabel = ""
                    });
                }
            }
            return lineData;
        }
        List<ChartModel> HandleDaysData(List<ChartModel> lineData, List<string> topFive, IDataStatisticsFilter dataStatisticsFilter)
        {
            // Whole days of difference are counted. For example, 6 days and 23 hours gives 6, so 7
            // dates are checked, ending at EndTime's date.
            int HaveIncludeData = (dataStatisticsFilter.EndTime - dataStatisticsFilter.StartTime).Days;
            for (int i = 0; i <= HaveIncludeData; i++)
            {
                //按条件获取数据
                var linedata1 = lineData.Where(r => r.Xdata == dataStatisticsFilter.EndTime.AddDays(-i).ToString("yyyy-MM-dd"));
                // Server rows are matched only when their Xdata holds exactly the "yyyy-MM-dd"
                // text. Unlike the hourly case, rows that are found keep their text unchanged.
                if (topFive.Count > 0)
                {
                    foreach (var item in topFive)
                    {
                        var data = linedata1.FirstOrDefault(r => r.ChartLabel == item);
                        if (data == null)
                        {
                            lineData.Add(new ChartModel
                            {
                                Xdata = dataStatisticsFilter.EndTime.AddDays(-i).ToString("yyyy-MM-dd"),
                                Ydata = 0,
                                ChartLabel = item
                            });
                        }
                    }
                }
                else if (linedata1.Count() == 0)
                {
                    lineData.Add(new ChartModel
                    {
                        Xdata = dataStatisticsFilter.EndTime.AddDays(-i).ToString("yyyy-MM-dd"),
                        Ydata = 0,
                        ChartLabel = ""
                    });
                }
            }
            return lineData;
        }
        List<ChartModel> HandleWeeksData(List<ChartModel> lineData, List<string> topFive, IDataStatisticsFilter dataStatisticsFilter)
        {
            // Each row's date text is parsed with Convert.ToDateTime, moved to its WeekLabelDate
            // and numbered with GetWeekOfYear; rows with the same week and label are then summed.
            // For example, Y values 3 and 4 for one label on a Tuesday and a Thursday of the same
            // week become one row worth 7. The result is a new list, so the caller's deserialized
            // list is not changed.
            lineData = lineData.Select(r => new ChartModel()
            {
                Xdata = GetWeekOfYear(WeekLabelDate(Convert.ToDateTime(r.Xdata), dataStatisticsFilter.StartTime)).ToString(),
                Ydata = r.Ydata,
                ChartLabel = r.ChartLabel
            }).
                GroupBy(r => new { r.Xdata, r.ChartLabel }).
                Select(r => new ChartModel()
                {
                    Xdata = r.Key.Xdata + TranslateHelper.Translate("Week"),
                    Ydata = r.Sum(s => s.Ydata),
                    ChartLabel = r.Key.ChartLabel
                }).ToList();
            // This is the number of week labels minus one. It counts the Monday-based weeks from
            // the start date's week to the end date's week.
            int HaveIncludeData = (dataStatisticsFilter.EndTime.Date - dataStatisticsFilter.StartTime.Date.AddDays(-(((int)dataStatisticsFilter.StartTime.DayOfWeek + 6) % 7))).Days / 7;
            // DayOfWeek counts Sunday as 0 through Saturday as 6, so StartTime plus 7 -
            // StartTimeOfWeek days is the Sunday that closes the start's week.
            int StartTimeOfWeek = (int)dataStatisticsFilter.StartTime.DayOfWeek;
            int EndTimeOfWeek = (int)dataStatisticsFilter.EndTime.DayOfWeek;
            // Example: a Wednesday start moves back (3+6)%7 = 2 days to its Monday. An end on the
            // Tuesday 13 days later is 15 days from that Monday, and 15 / 7 = 2, so i runs from 0
            // to 2.
            for (int i = 0; i <= HaveIncludeData; i++)
            {
                string timeDescribe;
                if (i == 0)
                {
                    // A Sunday start is the last day of its Monday-based week, so the first label
                    // is that single date.
                    if (StartTimeOfWeek == 0)
                    {
                        timeDescribe = dataStatisticsFilter.StartTime.ToString("MM.dd");
                        // Treating Sunday as 7 makes the offset 7*i+1-7 fall on the Monday right
                        // after the start when i = 1.
                        StartTimeOfWeek = 7;
                    }
                    else
                    {
                        // For a Wednesday start the label runs from the start to the start plus 4
                        // days, which is the Sunday of that week.
                        timeDescribe = dataStatisticsFilter.StartTime.ToString("MM.dd") + "-" + dataStatisticsFilter.StartTime.AddDays(7 - StartTimeOfWeek).ToString("MM.dd");
                    }
                }
                else if (i < HaveIncludeData)
                {
                    // With a Wednesday start and i = 1, this spans the start plus 5 days (a
                    // Monday) to the start plus 11 days (a Sunday).
                    timeDescribe = dataStatisticsFilter.StartTime.AddDays(7 * i + 1 - StartTimeOfWeek).ToString("MM.dd") + "-" + dataStatisticsFilter.StartTime.AddDays(7 * i + 7 - StartTimeOfWeek).ToString("MM.dd");
                }
                else
                {
                    // The last week is cut at the end date. A Sunday end gives the full
                    // Monday-to-Sunday span, a Monday end gives one date, and any other day gives
                    // Monday to the end. With the Wednesday example, a Tuesday end at i = 2 spans
                    // the start plus 12 days to the start plus 13 days.
                    if (EndTimeOfWeek == 0)
                    {
                        timeDescribe = dataStatisticsFilter.StartTime.AddDays(7 * i + 1 - StartTimeOfWeek).ToString("MM.dd") + "-" + dataStatisticsFilter.StartTime.AddDays(7 * i + 7 - StartTimeOfWeek).ToString("MM.dd");
                    }
                    else if (EndTimeOfWeek == 1)
                    {
                        timeDescribe = dataStatisticsFilter.StartTime.AddDays(7 * i + 1 - StartTimeOfWeek).ToString("MM.dd");
                    }
                    else
                    {
                        timeDescribe = dataStatisticsFilter.StartTime.AddDays(7 * i + 1 - StartTimeOfWeek).ToString("MM.dd") + "-" + dataStatisticsFilter.StartTime.AddDays(7 * i - StartTimeOfWeek + EndTimeOfWeek).ToString("MM.dd");
                    }
                }
                //按条件获取数据
                int weekNo = GetWeekOfYear(i == 0 ? dataStatisticsFilter.StartTime : dataStatisticsFilter.StartTime.AddDays(7 * i + 1 - StartTimeOfWeek));
                // weekNo comes from the start date for i = 0 and from week i's Monday otherwise.
                // These are the same dates WeekLabelDate chose when the rows were grouped, so each
                // grouped row is found under the same key.
                var linedata1 = lineData.Where(r => r.Xdata == weekNo.ToString() + TranslateHelper.Translate("Week"));
                if (topFive.Count > 0)
                {
                    foreach (var item in topFive)
                    {
                        var data = linedata1.FirstOrDefault(r => r.ChartLabel == item);
                        if (data == null)
                        {
                            // A missing label gets a zero row whose text is the week number, the
                            // translated Week text and the date range in parentheses.
                            lineData.Add(new ChartModel
                            {
                                Xdata = weekNo.ToString() + TranslateHelper.Translate("Week") + "(" + timeDescribe + ")",
                                Ydata = 0,
                                ChartLabel = item
                            });
                        }
                        else
                        {
                            // A found row gets the same range suffix, so found rows and padding
                            // rows share one label format.
                            data.Xdata = data.Xdata + "(" + timeDescribe + ")";
                        }
                    }
                }
                else if (linedata1.Count() == 0)
                {
                    lineData.Add(new ChartModel
                    {
                        Xdata = weekNo.ToString() + TranslateHelper.Translate("Week") + "(" + timeDescribe + ")",
                        Ydata = 0,
                        ChartLabel = ""
                    });
                }
            }
            return lineData;
        }

        List<ChartModel> HandleMonthsData(List<ChartModel> lineData, List<string> topFive, IDataStatisticsFilter dataStatisticsFilter)
        {
            // The count is a difference in calendar months. For example, three months apart gives
            // 3, which means 4 buckets ending at EndTime's month.
            var HaveIncludeData = ((dataStatisticsFilter.EndTime.Year - dataStatisticsFilter.StartTime.Year) * 12 + dataStatisticsFilter.EndTime.Month - dataStatisticsFilter.StartTime.Month);
            for (int i = 0; i <= HaveIncludeData; i++)
            {
                //按条件获取数据
                var linedata1 = lineData.Where(r => r.Xdata == dataStatisticsFilter.EndTime.AddMonths(-1 * i).ToString("yyyy-MM"));
                // Rows must hold "yyyy-MM" text to be matched. AddMonths clamps the day to the
                // target month's length, so an end on the 31st still steps back exactly one
                // calendar month per i.
                if (topFive.Count > 0)
                {
                    foreach (var item in topFive)
                    {
                        var data = linedata1.FirstOrDefault(r => r.ChartLabel == item);
                        if (data == null)
                        {
                            lineData.Add(new ChartModel
                            {
                                Xdata = dataStatisticsFilter.EndTime.AddMonths(-1 * i).ToString("yyyy-MM"),
                                Ydata = 0,
                                ChartLabel = item
                            });
                        }
                    }
                }
                else if (linedata1.Count() == 0)
                {
                    lineData.Add(new ChartModel
                    {
                        Xdata = dataStatisticsFilter.EndTime.AddMonths(-1 * i).ToString("yyyy-MM"),
                        Ydata = 0,
                        ChartLabel = ""
                    });
                }
            }
            return lineData;
        }
        List<ChartModel> HandleYearData(List<ChartModel> lineData, List<string> topFive, IDataStatisticsFilter dataStatisticsFilter)
        {
            // The year difference sets the count. For example, a difference of 2 checks 3 "yyyy"
            // buckets ending at EndTime's year.
            int HaveIncludeData = dataStatisticsFilter.EndTime.Year - dataStatisticsFilter.StartTime.Year;
            for (int i = 0; i <= HaveIncludeData; i++)
            {
                //按条件获取数据
                var linedata1 = lineData.Where(r => r.Xdata == dataStatisticsFilter.EndTime.AddYears(-1 * i).ToString("yyyy"));
                if (topFive.Count > 0)
                {
                    foreach (var item in topFive)
                    {
                        var data = linedata1.FirstOrDefault(r => r.ChartLabel == item);
                        if (data == null)
                        {
                            lineData.Add(new ChartModel
                            {
                                Xdata = dataStatisticsFilter.EndTime.AddYears(-1 * i).ToString("yyyy"),
                                Ydata = 0,
                                ChartLabel = item
                            });
                        }
                    }
                }
                else if (linedata1.Count() == 0)
                {
                    lineData.Add(new ChartModel
                    {
                        Xdata = dataStatisticsFilter.EndTime.AddYears(-1 * i).ToString("yyyy"),
                        Ydata = 0,
                        ChartLabel = ""
                    });
                }
            }
            return lineData;
        }

        /// <summary>
        /// The day whose week number labels the week of the given day: its Monday, or the start
        /// date when that Monday lies before it, so a week that spans New Year keeps one label.
        /// </summary>
        private static DateTime WeekLabelDate(DateTime day, DateTime startTime)
        {
            // (DayOfWeek + 6) % 7 is the number of days since Monday: 0 for a Monday and 6 for a
            // Sunday.
            var monday = day.Date.AddDays(-(((int)day.DayOfWeek + 6) % 7));
            return monday < startTime.Date ? startTime.Date : monday;
        }

        private static int GetWeekOfYear(DateTime dt)
        {
            GregorianCalendar gCal = new GregorianCalendar();
            // With the FirstDay rule and Monday as the first day, week 1 is the Monday-based week
            // that holds the first of January, even when that week is partial, so a year's last
            // days can be numbered 53 or 54.
            int weekOfYear = gCal.GetWeekOfYear(dt, CalendarWeekRule.FirstDay, DayOfWeek.Monday);
            return weekOfYear;
        }

        /// <summary>
        /// The statistics the server works out from its records (report rows, remote diagnosis) come
        /// through the common statistics API: the request names the project and the kind, and the
        /// server answers with the data as JSON. Errors give an empty answer, as GetServerData does.
        /// </summary>
        private async Task<T> GetCommonApiDataAsync<T>(IDataStatisticsFilter filter, string project, string type) where T : new()
        {
            try
            {
                using (var request = MessagePool.GetMessage<StatisticsCommonApiRequest>())
                {
                    request.StartTime = filter.StartTime;
                    request.EndTime = filter.EndTime;
                    request.StatisticsProject = project;
                    request.StatisticsType = type;
                    // A null reply, an empty Result and any exception, including one from
                    // deserialization, all fall through to new T(). A JSON "null" result
                    // deserializes to null and is returned as is.
                    var result = StatisticsCommonApiResult.Convert(await _clientLeaf.SendAsync(request, 10000));
                    if (!string.IsNullOrEmpty(result?.Result))
                    {
                        return JsonConvert.DeserializeObject<T>(result.Result);
                    }
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Get statistics {type} error:{e}");
            }

            return new T();
        }

        public async Task<IEnumerable<ReportRowModel>> GetServerReportsData(IDataStatisticsFilter dataStatisticsFilter, StatisticsProject statisticsProject)
        {
            // The project is sent as the enum member's name, not its numeric value.
            return await GetCommonApiDataAsync<List<ReportRowModel>>(dataStatisticsFilter, statisticsProject.ToString(), "Reports");
        }

        /// <summary>
        /// The project names the lower hospitals and the doctors to count, as JSON.
        /// </summary>
        public async Task<IEnumerable<DataStatisticsChartModel>> GetServerDataOfRemoteDiagnosis(IDataStatisticsFilter dataStatisticsFilter, List<string> lowerHospitalIds, List<string> doctorIds)
        {
            // HospitalIds and DoctorIds become the keys of the JSON object, and a null list is
            // written as JSON null.
            var project = JsonConvert.SerializeObject(new { HospitalIds = lowerHospitalIds, DoctorIds = doctorIds });
            return await GetCommonApiDataAsync<List<DataStatisticsChartModel>>(dataStatisticsFilter, project, "RemoteDiagnosis");
        }

        public async Task<DataStatisticsChartModel> GetServerDataOfRemoteDiagnosisQC(IDataStatisticsFilter dataStatisticsFilter, int top)
        {
            // The invariant culture keeps the number's text independent of the current culture's
            // formatting.
            return await GetCommonApiDataAsync<DataStatisticsChartModel>(dataStatisticsFilter, top.ToString(CultureInfo.InvariantCulture), "RemoteDiagnosisQC");
        }

        /// <summary>
        ///     public Initialize API
        /// </summary>
        /// <param name="accountId"></param>
        /// <param name="clientLeaf"></param>
        public void Initialize(string accountId, ClientLeaf clientLeaf)
        {
            // Calling this again simply rebinds both fields. Every request method needs the
            // connection set here first.
            _clientLeaf = clientLeaf;
            _accountId = accountId;
        }

        /// <summary>
        ///     public Dispose API
        /// </summary>
        public void Dispose()
        {
            // After this, requests throw inside their try blocks and return empty results until
            // Initialize runs again.
            _accountId = string.Empty;
            _clientLeaf = null;
        }
    }
}
