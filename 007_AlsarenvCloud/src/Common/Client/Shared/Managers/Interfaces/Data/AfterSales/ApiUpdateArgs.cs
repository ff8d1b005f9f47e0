/*
 * Event data carrying API content for one terminal, with a flag telling whether fetching it
 * failed.
 */
using System;
namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales
{
    public class ApiUpdateArgs:EventArgs
    {
        public string TerminalId { get; }
        public string ApiContent { get; }
        public bool Failed { get; }
        public ApiUpdateArgs(string terminalId, string apiContent, bool fail)
        {
            TerminalId = terminalId;
            ApiContent = apiContent;
            Failed = fail;
        }
    }
}
