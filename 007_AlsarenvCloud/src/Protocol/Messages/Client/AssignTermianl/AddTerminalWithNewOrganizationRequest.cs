/*
 * Client request to add a terminal together with a new organization. Besides the terminal's name,
 * model and password, it carries the organization's name and description, the country, province
 * and city names, a description, a file token and two flags. Convert maps a received Message onto
 * these tagged properties through DictionaryMessage.ConvertToMessage. The class sits in the
 * AssignTermianl namespace, while AddTerminalResult and TerminalMessage sit in AssignTerminal.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.AssignTermianl
{
    [MessageClass(AssignTerminalTagId.AddTerminalWithNewOrganizationRequest)]
    internal class AddTerminalWithNewOrganizationRequest:ClientRequestMessage
    {
        /// <summary>
        /// AccountId appears here and in AddTerminalWithOrganizationIdRequest, but not in
        /// AddTerminalAccountRequest.
        /// </summary>
        [MessageMember(AssignTerminalTagId.AccountId)]
        public string AccountId { get; set; }

        [MessageMember(AssignTerminalTagId.TerminalName)]
        public string TerminalName { get; set; }


        [MessageMember(AssignTerminalTagId.TerminalModel)]
        public string TerminalModel { get; set; }


        [MessageMember(AssignTerminalTagId.TerminalPassword)]
        public string TerminalPassword { get; set; }

        [MessageMember(AssignTerminalTagId.OrganizationName)]
        public string OrganizationName { get; set; }

        [MessageMember(AssignTerminalTagId.OrganizationDescription)]
        public string OrganizationDescription { get; set; }

        [MessageMember(AssignTerminalTagId.CountryName)]
        public string CountryName { get; set; }

        [MessageMember(AssignTerminalTagId.ProvinceName)]
        public string ProvinceName { get; set; }

        [MessageMember(AssignTerminalTagId.CityName)]
        public string CityName { get; set; }

        /// <summary>
        /// Description is bound to the same tag as TerminalMessage.Description and is kept apart
        /// from OrganizationDescription.
        /// </summary>
        [MessageMember(AssignTerminalTagId.Description)]
        public string Description { get; set; }

        /// <summary>
        /// FileToken shares its tag with TerminalMessage.FileToken.
        /// </summary>
        [MessageMember(AssignTerminalTagId.FileToken)]
        public string FileToken { get; set; }

        [MessageMember(AssignTerminalTagId.IsLive)]
        public bool IsLive { get; set; }

        [MessageMember(AssignTerminalTagId.IsRecommendedPoster)]
        public bool IsRecommendedPoster { get; set; }

        public static AddTerminalWithNewOrganizationRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<AddTerminalWithNewOrganizationRequest>(message);
        }
    }
}
