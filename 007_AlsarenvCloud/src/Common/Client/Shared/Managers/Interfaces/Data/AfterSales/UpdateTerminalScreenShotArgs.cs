/*
 * Event data for a terminal screenshot update: the terminal id, the file data as an IBuffer, and a
 * flag that is true when the update failed.
 */
using System;
using Alsaren.IUS.Common.IO;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.AfterSales
{
    public class UpdateTerminalScreenShotArgs : EventArgs
    {
        public string TerminalId { get; }

        public IBuffer FileData { get; }
        public bool Failed { get; }

        public UpdateTerminalScreenShotArgs(string terminalId, IBuffer fileData, bool fail)
        {
            TerminalId = terminalId;
            FileData = fileData;
            Failed = fail;
        }
    }
}
