/*
 * Client request to add a terminal under an organization that already exists. It names that
 * organization by OrganizationId instead of sending the name and location fields that
 * AddTerminalWithNewOrganizationRequest sends. Its other members reuse the same
 * AssignTerminalTagId tags as that request, and Convert maps a received Message onto them.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.AssignTermianl
{
    [MessageClass(AssignTerminalTagId.AddTerminalWithOrganizationIdRequest)]
    internal class AddTerminalWithOrganizationIdRequest:ClientRequestMessage
    {
        [MessageMember(AssignTerminalTagId.AccountId)]
        public string AccountId { get; set; }

        [MessageMember(AssignTerminalTagId.TerminalName)]
        public string TerminalName { get; set; }


        [MessageMember(AssignTerminalTagId.TerminalModel)]
        public string TerminalModel { get; set; }


        [MessageMember(AssignTerminalTagId.TerminalPassword)]
        public string TerminalPassword { get; set; }

        /// <summary>
        /// OrganizationId is a string here, as it is in AddTerminalResult and TerminalMessage.
        /// </summary>
        [MessageMember(AssignTerminalTagId.OrganizationId)]
        public string OrganizationId { get; set; }

        [MessageMember(AssignTerminalTagId.Description)]
        public string Description { get; set; }

        [MessageMember(AssignTerminalTagId.FileToken)]
        public string FileToken { get; set; }

        [MessageMember(AssignTerminalTagId.IsLive)]
        public bool IsLive { get; set; }

        [MessageMember(AssignTerminalTagId.IsRecommendedPoster)]
        public bool IsRecommendedPoster { get; set; }

        public static AddTerminalWithOrganizationIdRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<AddTerminalWithOrganizationIdRequest>(message);
        }
    }
}
