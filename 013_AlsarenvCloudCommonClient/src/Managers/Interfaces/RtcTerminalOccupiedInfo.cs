/*
 * Settable record of a terminal id and the member ids occupying it.
 */
using System.Collections.Generic;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    public  class RtcTerminalOccupiedInfo
    {
        public string TerminalId { get; set; }

        public IReadOnlyList< string> Members { get; set; }
    }
}
