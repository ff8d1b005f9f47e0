/*
 * Settable snapshot of one training participant: identity, signature string, chat role, share
 * type, push live state, and the state and details of their training terminal. No member is
 * checked or defaulted.
 */
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    public class ParticipantMember
    {
        public string Id { get; set; }

        public string Name { get; set; }

        public string UserSign { get; set; }

        public TrainningRoleTypeInChatting RoleType { get; set; }

        public TrainingShareType ShreType { get; set; }

        public LiveStates PushLiveState { get; set; }

        public TrainingTerminalState TrainingTerminalState { get; set; }

        public TerminalInfo TrainingTerminal { get; set; }

    }
}
