/*
 * Admin view of a terminal: id, description, creation time, name, serial number, model, owning
 * organization id and name, and live and AI diagnosis flags. Convert gets it from a received
 * Message through ConvertToMessage.
 */
using System;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Messages.Common;

namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    [MessageClass(AdminTagId.TerminalMessage)]
    class TerminalMessage : DictionaryMessage
    {
        [MessageMember(AdminTagId.TerminalId)]
        public String Id { get; set; }

        /// <summary>
        /// Uses the terminal-specific TerminalDescription tag instead of ApplyDescription.
        /// </summary>
        [MessageMember(AdminTagId.TerminalDescription)]
        public String Description { get; set; }

        [MessageMember(AdminTagId.CreateTime)]
        public DateTime CreateTime { get; set; }

        [MessageMember(AdminTagId.Name)]
        public String Name { get; set; }

        [MessageMember(AdminTagId.SerialNumber)]
        public String SerialNumber { get; set; }

        [MessageMember(AdminTagId.Model)]
        public String Model { get; set; }

        /// <summary>
        /// The owning organization is given by id and name here, not as a nested
        /// OrganizationMessage.
        /// </summary>
        [MessageMember(AdminTagId.OrganizationId)]
        public String OrganizationId { get; set; }

        [MessageMember(AdminTagId.OrganizationName)]
        public String OrganizationName { get; set; }

        /// <summary>
        /// Both flags are bool auto-properties, so on a new instance they are false until assigned.
        /// </summary>
        [MessageMember(AdminTagId.SupportLive)]
        public Boolean SupportLive { get; set; }
        
        [MessageMember(AdminTagId.IsAiDiagnosis)]
        public Boolean IsAiDiagnosis { get; set; }

        public static TerminalMessage Convert(Message message)
        {
            return ConvertToMessage<TerminalMessage>(message);
        }
    }
}
