/*
 * Event data holding a remote maintenance result for one terminal: the result content, a failure
 * flag, and the action type as a string.
 */
using System;
namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales
{
    public class RemoteMaintenanceResultUpdateArgs :EventArgs
    {
        public string TerminalId {get;}
	    public string ResultContent { get; }
	    public bool Failed { get; }
        public string RemoteMaintenanceActionType { get; }
        public RemoteMaintenanceResultUpdateArgs(string terminalId, string content, bool fail, string remoteMaintenanceActionType)
        {
            TerminalId = terminalId;
            ResultContent = content;
            Failed = fail;
            RemoteMaintenanceActionType = remoteMaintenanceActionType;
        }
    }
}
