/*
 * Client request to add a terminal account, naming the organization by name rather than by id.
 * Each property is bound to an AssignTerminalTagId tag through its MessageMember attribute, and
 * Convert turns a received Message into this typed request.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.AssignTermianl
{
    [MessageClass(AssignTerminalTagId.AddTerminalAccountRequest)]
    public class AddTerminalAccountRequest:ClientRequestMessage
    {
        [MessageMember(AssignTerminalTagId.TerminalName)]
        public string TerminalName { get; set; }

        [MessageMember(AssignTerminalTagId.TerminalModel)]
        public string TerminalModel { get; set; }

        [MessageMember(AssignTerminalTagId.TerminalPassword)]
        public string TerminalPassword { get; set; }
        
        [MessageMember(AssignTerminalTagId.OrganizationName)]
        public string OrganizationName { get; set; }

        /// <summary>
        /// IsLive is a bool value type, so unlike the string members it can never be null.
        /// </summary>
        [MessageMember(AssignTerminalTagId.IsLive)]
        public bool IsLive { get; set; }

        public static AddTerminalAccountRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<AddTerminalAccountRequest>(message);
        }
    }
}
