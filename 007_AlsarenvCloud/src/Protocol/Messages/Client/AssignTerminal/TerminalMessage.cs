/*
 * Describes one terminal: its id, name, serial number, model, description and creation time, plus
 * the owning organization's id, name and description, the creator user id, a file token, and the
 * live and poster flags. It is the nested type inside FindTerminalByNameResult. It is public,
 * unlike most of the messages around it. Convert maps a received Message onto it.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.AssignTerminal
{
    [MessageClass(AssignTerminalTagId.TerminalMessage)]
    public class TerminalMessage : DictionaryMessage
    {
        /// <summary>
        /// Id and Name are bound to the TerminalId and TerminalName tags, the same tags the request
        /// messages use.
        /// </summary>
        [MessageMember(AssignTerminalTagId.TerminalId)]
        public string Id { get; set; }

        [MessageMember(AssignTerminalTagId.Description)]
        public string Description { get; set; }

        /// <summary>
        /// CreateTime is a DateTime value, so it is never null.
        /// </summary>
        [MessageMember(AssignTerminalTagId.CreateTime)]
        public DateTime CreateTime { get; set; }

        [MessageMember(AssignTerminalTagId.TerminalName)]
        public string Name { get; set; }

        [MessageMember(AssignTerminalTagId.SerialNumber)]
        public string SerialNumber { get; set; }

        [MessageMember(AssignTerminalTagId.TerminalModel)]
        public string Model { get; set; }

        [MessageMember(AssignTerminalTagId.OrganizationId)]
        public string OrganizationId { get; set; }

        [MessageMember(AssignTerminalTagId.OrganizationName)]
        public string OrganizationName { get; set; }

        [MessageMember(AssignTerminalTagId.OrganizationDescription)]
        public string OrganizationDescription { get; set; }

        /// <summary>
        /// SupportLive is bound to its own SupportLive tag, not to IsLive, so it is a different
        /// field from the IsLive flag that the add requests send.
        /// </summary>
        [MessageMember(AssignTerminalTagId.SupportLive)]
        public bool SupportLive { get; set; }

        [MessageMember(AssignTerminalTagId.FileToken)]
        public string FileToken { get; set; }
        [MessageMember(AssignTerminalTagId.CreatorUserId)]
        public string CreatorUserId { get; set; }

        [MessageMember(AssignTerminalTagId.IsRecommendedPoster)]
        public bool IsRecommendedPoster { get; set; }

        public static TerminalMessage Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<TerminalMessage>(message);
        }
    }
}
