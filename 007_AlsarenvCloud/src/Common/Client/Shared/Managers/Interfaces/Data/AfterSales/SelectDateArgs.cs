/*
 * Event data carrying a date range, where the start becomes From and the end becomes To.
 */
using System;
namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.AfterSales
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
