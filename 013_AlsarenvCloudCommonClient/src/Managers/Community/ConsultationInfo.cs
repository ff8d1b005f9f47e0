/*
 * Holds the state of one consultation call: its room, protocol, state, terminal and meeting
 * members. The role is fixed by the constructor, while every other value is settable. The chat
 * table setter assigns only when the new value differs from the current one under !=.
 */
using DisplayPlugin;
using System.Collections.Generic;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Vid2;
using Alsaren.vCloud.Push.Configuration;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.Client.LiveTalking;

namespace Alsaren.vCloud.Common.Client.Managers.Community
{
    public class ConsultationInfo
    {

        private LocalChatTable _chatTable;

        public LocalChatTable ChatTable
        {
            get => _chatTable;
            set
            {
                if(this._chatTable!= value)
                {
                    _chatTable = value;
                }
            }
        }

        public string RoomId { get; set; }
        public LiveProtocol LiveProtocol { get; set; }
        public LiveStates State { get; set; }
        public int IntegerRoomId { get; set; }

        public int AppId { get; set; }
        public ChatRole ChatRole { get; }
        public LiveTalkingMode LiveTalkingMode { get; set; }
        public List<MeetingMemberInfo> MeetingMemberInfos { get; set; }
        public TerminalInfo TerminalInfo { get; set; }
        public bool IsInstantCall { get; set; }

        public ConsultationInfo(ChatRole role)
        {
            this.ChatRole = role;
        }
    }
}
