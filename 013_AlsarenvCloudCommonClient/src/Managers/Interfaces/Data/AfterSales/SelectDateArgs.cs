/*
 * Event data for a date range; start becomes From and end becomes To, with no check on their
 * order.
 */
using System;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales
{
    public class SelectDateArgs : EventArgs
    {
        public DateTime From { get; }

        public DateTime To { get; }

        public SelectDateArgs(DateTime start, DateTime end)
        {
            From = start;
            To = end;
        }
    }
}
