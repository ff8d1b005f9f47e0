/*
 * Declares a request that registers a terminal. It carries the requesting admin id, terminal
 * credentials, serial number and model, the owning organization, and three capability or
 * assignment flags. Convert builds the typed request from a received Message.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    [MessageClass(AdminTagId.NewTerminalRequest)]
    internal class NewTerminalRequest : ClientRequestMessage
    {
        /// <summary>
        /// The admin id travels under the generic Id tag.
        /// </summary>
        [MessageMember(AdminTagId.Id)]
        public string AdminId { get; set; }

        /// <summary>
        /// Terminals use their own TerminalDescription tag instead of the shared ApplyDescription
        /// tag.
        /// </summary>
        [MessageMember(AdminTagId.TerminalDescription)]
        public string Description { get; set; }

        [MessageMember(AdminTagId.Name)]
        public string Name { get; set; }

        [MessageMember(AdminTagId.Password)]
        public string Password { get; set; }

        [MessageMember(AdminTagId.SerialNumber)]
        public string SerialNumber { get; set; }

        [MessageMember(AdminTagId.Model)]
        public string Model { get; set; }

        [MessageMember(AdminTagId.OrganizationId)]
        public string OrganizationId { get; set; }

        /// <summary>
        /// This flag and the two after it are bools, so each reads false when the sender leaves it
        /// unset.
        /// </summary>
        [MessageMember(AdminTagId.SupportLive)]
        public bool SupportLive { get; set; }

        [MessageMember(AdminTagId.AssignedToUser)]
        public bool AssignedToUser { get; set; }

        [MessageMember(AdminTagId.IsAiDiagnosis)]
        public bool IsAiDiagnosis { get; set; }

        /// <summary>
        /// Convert
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public static NewTerminalRequest Convert(Message message)
        {
            return ConvertToMessage<NewTerminalRequest>(message);
        }
    }
}
