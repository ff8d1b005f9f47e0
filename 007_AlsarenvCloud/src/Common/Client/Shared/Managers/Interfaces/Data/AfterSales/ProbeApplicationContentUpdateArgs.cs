/*
 * Event data carrying probe application content as text for one terminal, plus a flag telling
 * whether obtaining it failed.
 */
using System;
namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.AfterSales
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
