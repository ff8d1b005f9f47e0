/*
 * Event data for one terminal that carries a content string and a Failed flag, all set once in the
 * constructor and read-only afterwards.
 */
using System;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales
{
    public class ProbeApplicationContentUpdateArgs : EventArgs
    {
        public string TerminalId { get; }

        public string Content { get; }

        public bool Failed { get; }

        public ProbeApplicationContentUpdateArgs(string terminalId, string content, bool fail)
        {
            TerminalId = terminalId;
            Content = content;
            Failed = fail;
        }
    }
}
