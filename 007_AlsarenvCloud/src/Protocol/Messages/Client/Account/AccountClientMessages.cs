/*
 * Declares account-area messages for the client: finding screenshot organizations, fetching a
 * user's detailed account profile, and the item classes that fill their lists. Requests derive
 * from ClientRequestMessage and carry only an id. Replies and items derive from DictionaryMessage
 * and are filled from a received Message by each class's static Convert, which hands off to
 * DictionaryMessage.ConvertToMessage. Tags come mostly from AccountTagId, but several lists in the
 * detail reply take their item tags from other tag families and hold item classes declared in
 * other namespaces.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

// Messages of the newer client protocol that the client layer sends and reads; members are those
// the client uses.
namespace Alsaren.vCloud.Protocol.Messages.Client.Account
{
    /// <summary>
    /// Request: find screenshot organization.
    /// </summary>
    [MessageClass(AccountTagId.FindScreenshotOrganizationRequest)]
    public class FindScreenshotOrganizationRequest : ClientRequestMessage
    {
        [MessageMember(AccountTagId.UserId)]
        public string UserId { get; set; }

        public static FindScreenshotOrganizationRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindScreenshotOrganizationRequest>(message);
        }
    }

    /// <summary>
    /// Reply: find screenshot organization.
    /// </summary>
    [MessageClass(AccountTagId.FindScreenshotOrganizationResult)]
    public class FindScreenshotOrganizationResult : DictionaryMessage
    {
        /// <summary>
        /// Each item is a ScreenshotOrganizationMessage, declared below. It is matched by the item
        /// tag AccountTagId.ScreenshotOrganizationMessage, which is also that class's MessageClass
        /// tag.
        /// </summary>
        [MessageListMember(AccountTagId.Organizations, AccountTagId.ScreenshotOrganizationMessage)]
        public List<ScreenshotOrganizationMessage> Organizations { get; set; }

        public static FindScreenshotOrganizationResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindScreenshotOrganizationResult>(message);
        }
    }

    /// <summary>
    /// get account detail info request8.
    /// </summary>
    [MessageClass(AccountTagId.GetAccountDetailInfoRequest8)]
    public class GetAccountDetailInfoRequest8 : ClientRequestMessage
    {
        /// <summary>
        /// The account id uses a tag specific to this request,
        /// GetAccountDetailInfoRequest8AccountId, rather than a general account id tag.
        /// </summary>
        [MessageMember(AccountTagId.GetAccountDetailInfoRequest8AccountId)]
        public string AccountId { get; set; }

        public static GetAccountDetailInfoRequest8 Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetAccountDetailInfoRequest8>(message);
        }
    }

    /// <summary>
    /// get account detail info success8.
    /// </summary>
    [MessageClass(AccountTagId.GetAccountDetailInfoSuccess8)]
    internal class GetAccountDetailInfoSuccess8 : DictionaryMessage
    {
        /// <summary>
        /// HospitalMessage is a nested message held as one member, separate from the plain Hospital
        /// and Department strings further down.
        /// </summary>
        [MessageMember(AccountTagId.HospitalMessage)]
        public HospitalMessage HospitalMessage { get; set; }

        [MessageMember(AccountTagId.ElectronSignUrl)]
        public string ElectronSignUrl { get; set; }

        [MessageListMember(AccountTagId.ReportTemplates, AccountTagId.ReportTemplateInfoMessage)]
        public List<ReportTemplateInfoMessage> ReportTemplates { get; set; }

        [MessageMember(AccountTagId.NickName)]
        public string NickName { get; set; }

        [MessageMember(AccountTagId.Name)]
        public string Name { get; set; }

        [MessageMember(AccountTagId.FullName)]
        public string FullName { get; set; }

        [MessageMember(AccountTagId.Avatar)]
        public string Avatar { get; set; }

        /// <summary>
        /// SmallAvatar carries raw bytes, while Avatar is a string. The two are independent members
        /// under different tags.
        /// </summary>
        [MessageMember(AccountTagId.SmallAvatar)]
        public byte[] SmallAvatar { get; set; }

        [MessageMember(AccountTagId.Region)]
        public string Region { get; set; }

        [MessageMember(AccountTagId.Phone)]
        public string Phone { get; set; }

        [MessageMember(AccountTagId.Email)]
        public string Email { get; set; }

        [MessageMember(AccountTagId.UserType)]
        public UserTypes UserType { get; set; }

        [MessageMember(AccountTagId.GenderType)]
        public GenderType GenderType { get; set; }

        [MessageMember(AccountTagId.Hospital)]
        public string Hospital { get; set; }

        [MessageMember(AccountTagId.Department)]
        public string Department { get; set; }

        /// <summary>
        /// UserPermission and the three role members are each a different enum type under its own
        /// tag.
        /// </summary>
        [MessageMember(AccountTagId.UserPermission)]
        public UserPermissions UserPermission { get; set; }

        [MessageMember(AccountTagId.RoleType)]
        public RoleType RoleType { get; set; }

        [MessageMember(AccountTagId.ConsultationRoleType)]
        public ConsultationRoleType ConsultationRoleType { get; set; }

        [MessageMember(AccountTagId.TrainingRoleType)]
        public TrainingRoleType TrainingRoleType { get; set; }

        /// <summary>
        /// The item tag comes from LiveVideoTagId, and the element type is TerminalInfoMessage from
        /// the Client.Live namespace.
        /// </summary>
        [MessageListMember(AccountTagId.AssignedTerminals, LiveVideoTagId.TerminalInfoMessage)]
        public List<Alsaren.vCloud.Protocol.Messages.Client.Live.TerminalInfoMessage> AssignedTerminals { get; set; }

        /// <summary>
        /// Items are tagged CommonTagId.OrganizationInfo and typed as OrganBaseInfoMessage from the
        /// Common namespace.
        /// </summary>
        [MessageListMember(AccountTagId.AssignedOrganizations, CommonTagId.OrganizationInfo)]
        public List<Alsaren.vCloud.Protocol.Messages.Common.OrganBaseInfoMessage> AssignedOrganizations { get; set; }

        /// <summary>
        /// The property is named AssignedFeatures, but its list tag is ApplicationInfoMessages and
        /// its item tag is AdminTagId.Application. The tags come from the attribute arguments, so
        /// renaming the property leaves them as they are.
        /// </summary>
        [MessageListMember(AccountTagId.ApplicationInfoMessages, AdminTagId.Application)]
        public List<Alsaren.vCloud.Protocol.Messages.Client.Account.ApplicationInfoMessage> AssignedFeatures { get; set; }

        /// <summary>
        /// DefaultTemplateId is a string id kept apart from the ReportTemplates list above.
        /// </summary>
        [MessageMember(AccountTagId.DefaultTemplateId)]
        public string DefaultTemplateId { get; set; }

        /// <summary>
        /// Convert is public, but the class is internal, so code outside this assembly (barring
        /// friend assemblies) can name neither the type nor this method.
        /// </summary>
        public static GetAccountDetailInfoSuccess8 Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetAccountDetailInfoSuccess8>(message);
        }
    }

    /// <summary>
    /// Item: report template info.
    /// </summary>
    [MessageClass(AccountTagId.ReportTemplateInfoMessage)]
    public class ReportTemplateInfoMessage : DictionaryMessage
    {
        /// <summary>
        /// Id, name and URL of a report template are all strings. The detail reply's
        /// ReportTemplates list holds these items under the ReportTemplateInfoMessage item tag.
        /// </summary>
        [MessageMember(AccountTagId.Id)]
        public string Id { get; set; }

        [MessageMember(AccountTagId.ReportTemplateName)]
        public string ReportTemplateName { get; set; }

        [MessageMember(AccountTagId.ReportTemplateUrl)]
        public string ReportTemplateUrl { get; set; }

        public static ReportTemplateInfoMessage Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<ReportTemplateInfoMessage>(message);
        }
    }

    /// <summary>
    /// Item: screenshot organization.
    /// </summary>
    [MessageClass(AccountTagId.ScreenshotOrganizationMessage)]
    public class ScreenshotOrganizationMessage : DictionaryMessage
    {
        [MessageMember(AccountTagId.OrganizationId)]
        public string OrganizationId { get; set; }

        [MessageMember(AccountTagId.Description)]
        public string Description { get; set; }

        /// <summary>
        /// Name uses AccountTagId.Name, the same tag GetAccountDetailInfoSuccess8 uses for its
        /// Name.
        /// </summary>
        [MessageMember(AccountTagId.Name)]
        public string Name { get; set; }

        public static ScreenshotOrganizationMessage Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<ScreenshotOrganizationMessage>(message);
        }
    }

    /// <summary>
    /// Item: shift.
    /// </summary>
    [MessageClass(AccountTagId.ShiftMessage)]
    public class ShiftMessage : DictionaryMessage
    {
        /// <summary>
        /// Day is a plain int, with no range enforced in this class, paired with the NeedToWork
        /// flag.
        /// </summary>
        [MessageMember(AccountTagId.Day)]
        public int Day { get; set; }

        [MessageMember(AccountTagId.NeedToWork)]
        public bool NeedToWork { get; set; }

        public static ShiftMessage Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<ShiftMessage>(message);
        }
    }

    /// <summary>
    /// Item: sort expert.
    /// </summary>
    [MessageClass(AccountTagId.SortExpertMessage)]
    public class SortExpertMessage : DictionaryMessage
    {
        [MessageMember(AccountTagId.UserId)]
        public string UserId { get; set; }

        [MessageMember(AccountTagId.HospitalId)]
        public string HospitalId { get; set; }

        /// <summary>
        /// Sort is an int carried beside the user and hospital ids. This class does no ordering
        /// itself.
        /// </summary>
        [MessageMember(AccountTagId.Sort)]
        public int Sort { get; set; }

        [MessageMember(AccountTagId.UserName)]
        public string UserName { get; set; }

        /// <summary>
        /// UserName and ShowName are two separate strings under two tags.
        /// </summary>
        [MessageMember(AccountTagId.ShowName)]
        public string ShowName { get; set; }

        public static SortExpertMessage Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<SortExpertMessage>(message);
        }
    }
}
