/*
 * Orders consultation records first by state group and then by appointment time for use as an
 * IComparer. In ascending order, records in any other state come first, then Modified, then
 * Awaiting. Within a group CompareDateTime decides: earlier days come before future days, which
 * come before today. On the same day the later time comes first. The result depends on
 * DateTime.Today when the sort runs.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.RemoteConsultation;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Plugins.RemoteDiagnosis.ViewModels
{
    public class ConsultationRecordCompare : IComparer<ConsultationRecord>
    {
        public int Compare(ConsultationRecord x, ConsultationRecord y)
        {
            // An Awaiting x goes after any non-Awaiting y, so Awaiting records end up last.
            if (x.State == ConsultationState.Awaiting && y.State != ConsultationState.Awaiting)
            {
                return 1;
            }
            // Modified goes before Awaiting but, through the next check, after every other state.
            if (x.State == ConsultationState.Modified && y.State == ConsultationState.Awaiting)
            {
                return -1;
            }
            if (x.State == ConsultationState.Modified && y.State != ConsultationState.Awaiting && y.State != ConsultationState.Modified)
            {
                return 1;
            }

            // Any state other than Awaiting or Modified goes before those two; two records in the
            // same group fall through to the time comparison.
            if (y.State == ConsultationState.Awaiting || y.State == ConsultationState.Modified)
            {
                if (x.State != ConsultationState.Awaiting && x.State != ConsultationState.Modified)
                {
                    return -1;
                }
            }

            return CompareDateTime(x.AppointmentTime, y.AppointmentTime);

        }

        /// <summary>
        /// 判断两个Record的时间大小
        /// </summary>
        /// <param name="x">申请1</param>
        /// <param name="y">申请2</param>
        private int CompareDateTime(DateTime x, DateTime y)
        {
            // On the same day, the earlier time returns 1, which sorts it after the later one.
            // Equal times return 0.
            if (x.Date == y.Date)
            {
                if (x < y)
                {
                    return 1;
                }
                else if (x > y)
                {
                    return -1;
                }
                return 0;
            }
            //当会诊时间日期不同且x与y的时间都比今天小或者都比今天大，对其进行排序
            else if ((x.Date < DateTime.Today && y.Date < DateTime.Today) || (x.Date > DateTime.Today && y.Date > DateTime.Today))
            {
                // Both past or both future: the day nearer the start of time sorts first. For
                // example, with today the 10th, x on the 5th (diff -5) and y on the 9th (diff -1)
                // gives -1, so x goes first. With x on the 12th (diff 2) and y on the 15th (diff
                // 5), x also goes first.
                if (DateDiff(DateTime.Today.Date, x.Date) >= DateDiff(DateTime.Today.Date, y.Date))
                {
                    return 1;
                }
                else
                {
                    return -1;
                }
            }
            else if (((x.Date < DateTime.Today || x.Date > DateTime.Today) && y.Date == DateTime.Today) || ((x.Date < DateTime.Today && y.Date > DateTime.Today)))
            {
                // A day other than today goes before today, and a past day goes before a future
                // day.
                return -1;
            }
            else if ((x.Date == DateTime.Today && (y.Date < DateTime.Today || y.Date > DateTime.Today)) || ((x.Date > DateTime.Today && y.Date < DateTime.Today)))
            {
                // The mirror image of the previous branch: today goes after any other day, and a
                // future day goes after a past day.
                return 1;
            }
            return 0;
        }

        private int DateDiff(DateTime dateStart, DateTime dateEnd)
        {
            try
            {
                // Whole days from dateStart to dateEnd, so a date before dateStart gives a
                // negative count; any exception is logged and gives -1.
                global::System.TimeSpan ts = dateEnd.Subtract(dateStart);
                return ts.Days;
            }
            catch (Exception)
            {
                Logger.WriteLineError($"dateStart:{dateStart},dateEnd:{dateEnd}");
                return -1;
            }

        }

    }
}
