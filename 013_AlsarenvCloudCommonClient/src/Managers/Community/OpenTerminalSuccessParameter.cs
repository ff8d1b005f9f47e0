/*
 * Carries an opened terminal's info and whether the open came from a refresh.
 */
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;

namespace Alsaren.vCloud.Common.Client.Managers.Community
{
    public class OpenTerminalSuccessParameter
    {
        public TerminalInfo TerminalInfo { get; set; }

        public bool IsFromRefresh { get; set; }
    }
}
