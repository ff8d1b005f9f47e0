/*
 * Orders consultation records for a sorted list: the state decides first, and records in the same
 * state group are then ordered by appointment time. Under an ascending sort, records in any state
 * other than Handling or Withdrawn come first, then Withdrawn, then Handling. Within a group,
 * CompareDateTime ranks appointments relative to today, and DateDiff counts whole calendar days
 * between today and each date.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Client.Interfaces;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Args;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Common.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.LiveTalk;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.RemoteConsultation;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Community.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Community.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Plugins.RemoteDiagnosis.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Report.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Report.ViewModels;
using Alsaren.vCloud.Report.Shared.Models;
using Message = Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.RemoteConsultation.Message;
using Message2 = Alsaren.vCloud.Protocol.Infrastructures.Message;
using Alsaren.vCloud.Report.Shared.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Report;
using ReportType = Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Report.ReportType;
using ConsultationState = Alsaren.vCloud.Protocol.Infrastructures.ConsultationState;
using Alsaren.IUS.Common.Utilities;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.RemoteDiagnosis.ViewModels
{
    internal class ConsultationRecordCompare : IComparer<ConsultationRecord>
    {
        /// <summary>
        /// A positive result places x after y. The state checks come in mirrored pairs: a Withdrawn
        /// x against a Handling y gives -1, and the reverse pairing gives 1 from the first check.
        /// </summary>
        public int Compare(ConsultationRecord x, ConsultationRecord y)
        {
            if (x.State == ConsultationState.Handling && y.State != ConsultationState.Handling)
            {
                return 1;
            }

            if (x.State == ConsultationState.Withdrawn && y.State == ConsultationState.Handling)
            {
                return -1;
            }

            if (x.State == ConsultationState.Withdrawn && y.State != ConsultationState.Handling &&
                y.State != ConsultationState.Withdrawn)
            {
                return 1;
            }

            if ((y.State == ConsultationState.Handling || y.State == ConsultationState.Withdrawn) &&
                x.State != ConsultationState.Handling && x.State != ConsultationState.Withdrawn)
            {
                return -1;
            }

            // Reached only when both records share a group: both Handling, both Withdrawn, or both
            // in some other state.
            return CompareDateTime(x.AppointmentTime, y.AppointmentTime);
        }

        /// <summary>
        /// Same day: later time first, and equal times return 0. Both past or both future:
        /// the smaller signed day difference comes first, so the furthest past day leads. For
        /// example, with today the 10th, the 8th (-2) sorts before the 9th (-1). Then past, then
        /// future, then today.
        /// </summary>
        private int CompareDateTime(DateTime x, DateTime y)
        {
            if (x.Date == y.Date)
                return x > y ? -1 : (x < y ? 1 : 0);
            // Both dates lie on the same side of today and differ from each other, so their day
            // differences never tie and the result is -1 or 1.
            if ((x.Date < DateTime.Today && y.Date < DateTime.Today) ||
                (x.Date > DateTime.Today && y.Date > DateTime.Today))
                return DateDiff(DateTime.Today.Date, x.Date) < DateDiff(DateTime.Today.Date, y.Date) ? -1 : 1;
            // x comes first when x is not today and y is today, or when x is in the past and y is
            // in the future.
            if (((x.Date < DateTime.Today || x.Date > DateTime.Today) && y.Date == DateTime.Today) ||
                (x.Date < DateTime.Today && y.Date > DateTime.Today))
                return -1;
            if ((x.Date == DateTime.Today && (y.Date < DateTime.Today || y.Date > DateTime.Today)) ||
                (x.Date > DateTime.Today && y.Date < DateTime.Today))
                return 1;
            return 0;
        }

        /// <summary>
        /// Returns the signed number of whole days from dateStart to dateEnd. With today the 10th
        /// and dateEnd the 8th, the result is -2.
        /// </summary>
        private int DateDiff(DateTime dateStart, DateTime dateEnd)
        {
            // Formatting to a short date string and parsing it back drops the time of day, so both
            // values sit at midnight and Days counts calendar days.
            var starDt = Convert.ToDateTime(dateStart.ToShortDateString());
            var endDt = Convert.ToDateTime(dateEnd.ToShortDateString());
            var dayDiff = endDt.Subtract(starDt).Days;
            return dayDiff;
        }
    }
}
