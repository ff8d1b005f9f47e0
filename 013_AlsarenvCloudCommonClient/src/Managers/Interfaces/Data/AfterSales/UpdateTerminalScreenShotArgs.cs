/*
 * Event data that carries a terminal id, file data as an IBuffer and a Failed flag, all fixed at
 * construction.
 */
using System;
using Alsaren.IUS.Common.IO;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales
{

    public class UpdateTerminalScreenShotArgs : EventArgs
    {
        public string TerminalId { get; }
        public IBuffer FileData { get; }
        public bool Failed { get; }
        public UpdateTerminalScreenShotArgs(string terminalId,IBuffer fileData,bool fail)
        {
            TerminalId = terminalId;
            FileData = fileData;
            Failed = fail;
        }
    }
}
