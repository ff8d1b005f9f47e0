/*
 * Settable record linking a member id and a terminal id with the terminal's live state.
 */
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    public class TrainingTerminalState
    {
        public string MemberId { get; set; }

        public LiveStates TerminalLiveState { get; set; }

        public string TerminalId { get; set; }
    }
}
