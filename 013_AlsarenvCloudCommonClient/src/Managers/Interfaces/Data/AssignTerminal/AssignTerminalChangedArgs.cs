/*
 * Carries one terminal assignment change to event handlers; the constructor sets every value once,
 * and the get-only properties keep handlers from changing them.
 */
using System;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AssignTerminal
{
    /// <summary>
    /// A terminal was assigned to (IsAdd) or taken from the account.
    /// </summary>
    public class AssignTerminalChangedArgs : EventArgs
    {
        public bool IsAdd { get; }
        public TerminalInfo TerminalInfo { get; }
        public OrganizationInfo OrganizationInfo { get; }
        /// <summary>
        /// No argument is checked, so a null terminal or organization passes through as is.
        /// </summary>
        public AssignTerminalChangedArgs(bool isAdd, TerminalInfo terminalInfo, OrganizationInfo organizationInfo)
        {
            IsAdd = isAdd;
            TerminalInfo = terminalInfo;
            OrganizationInfo = organizationInfo;
        }
    }
}
