/*
 * Declares the terminal-assignment messages as property bags with no other logic. MessageClass
 * binds each class to an AssignTerminalTagId, and MessageMember or MessageListMember binds each
 * property to a tag. Requests pair with results by name, and the numbered 2 variants either add a
 * member or change the base class. Some requests derive from ClientRequestMessage and others, like
 * the results, from DictionaryMessage. Each class converts an incoming Message to its own type
 * through ConvertToMessage, though two of the Convert methods are typed to return the base
 * Message.
 */
namespace Alsaren.vCloud.Protocol.Messages.Client.AssignTermianl
{
    using System.Collections.Generic;
    using Alsaren.IUS.Common.Transfer;
    using Alsaren.vCloud.Protocol.Infrastructures;
    using Alsaren.vCloud.Protocol.Messages.Client.AssignTerminal;
    using Alsaren.vCloud.Protocol.Messages.Common;

    /// <summary>
    /// Carries AccountId and TerminalUniqueId as strings and derives from DictionaryMessage.
    /// </summary>
    [MessageClass(AssignTerminalTagId.AssignUserTerminalByUniqueIdRequest)]
    class AssignUserTerminalByUniqueIdRequest : DictionaryMessage
    {

        [MessageMember(AssignTerminalTagId.AccountId)]
        public string AccountId
        {
            get;
            set;
        }

        [MessageMember(AssignTerminalTagId.TerminalUniqueId)]
        public string TerminalUniqueId
        {
            get;
            set;
        }

        public static new AssignUserTerminalByUniqueIdRequest Convert(Message message)
        {
            return ConvertToMessage<AssignUserTerminalByUniqueIdRequest>(message);
        }
    }

    /// <summary>
    /// Holds the same two members under the same tags as the unnumbered request but derives from
    /// ClientRequestMessage. Its own class tag makes it a separate message type.
    /// </summary>
    [MessageClass(AssignTerminalTagId.AssignUserTerminalByUniqueIdRequest2)]
    class AssignUserTerminalByUniqueIdRequest2 : ClientRequestMessage
    {

        [MessageMember(AssignTerminalTagId.AccountId)]
        public string AccountId
        {
            get;
            set;
        }

        [MessageMember(AssignTerminalTagId.TerminalUniqueId)]
        public string TerminalUniqueId
        {
            get;
            set;
        }

        public static new AssignUserTerminalByUniqueIdRequest2 Convert(Message message)
        {
            return ConvertToMessage<AssignUserTerminalByUniqueIdRequest2>(message);
        }
    }

    /// <summary>
    /// Returns an AssignResult together with a TerminalMessage; Result2 has both under the same
    /// tags and adds CanEditInfo.
    /// </summary>
    [MessageClass(AssignTerminalTagId.AssignUserTerminalByUniqueIdResult)]
    public class AssignUserTerminalByUniqueIdResult : DictionaryMessage
    {

        [MessageMember(AssignTerminalTagId.AssignResult)]
        public AssignResult AssignResult
        {
            get;
            set;
        }

        [MessageMember(AssignTerminalTagId.TerminalMessage)]
        public TerminalMessage TerminalMessage
        {
            get;
            set;
        }

        public static new AssignUserTerminalByUniqueIdResult Convert(Message message)
        {
            return ConvertToMessage<AssignUserTerminalByUniqueIdResult>(message);
        }
    }

    [MessageClass(AssignTerminalTagId.AssignUserTerminalByUniqueIdResult2)]
    public class AssignUserTerminalByUniqueIdResult2 : DictionaryMessage
    {

        [MessageMember(AssignTerminalTagId.AssignResult)]
        public AssignResult AssignResult
        {
            get;
            set;
        }

        [MessageMember(AssignTerminalTagId.TerminalMessage)]
        public TerminalMessage TerminalMessage
        {
            get;
            set;
        }

        /// <summary>
        /// CanEditInfo is false on a new instance until it is set.
        /// </summary>
        [MessageMember(AssignTerminalTagId.CanEditInfo)]
        public bool CanEditInfo
        {
            get;
            set;
        }

        public static new AssignUserTerminalByUniqueIdResult2 Convert(Message message)
        {
            return ConvertToMessage<AssignUserTerminalByUniqueIdResult2>(message);
        }
    }

    /// <summary>
    /// Carries FileToken, TerminalId and the IsRecommendedPoster flag, which is false until set.
    /// ChangeTerminalInfoRequest repeats these under the same tags and adds Description.
    /// </summary>
    [MessageClass(AssignTerminalTagId.ChangeTerminalCoverRequest)]
    class ChangeTerminalCoverRequest : DictionaryMessage
    {

        [MessageMember(AssignTerminalTagId.FileToken)]
        public string FileToken
        {
            get;
            set;
        }

        [MessageMember(AssignTerminalTagId.TerminalId)]
        public string TerminalId
        {
            get;
            set;
        }

        [MessageMember(AssignTerminalTagId.IsRecommendedPoster)]
        public bool IsRecommendedPoster
        {
            get;
            set;
        }

        public static new ChangeTerminalCoverRequest Convert(Message message)
        {
            return ConvertToMessage<ChangeTerminalCoverRequest>(message);
        }
    }

    /// <summary>
    /// Derives from ClientRequestMessage, unlike ChangeTerminalCoverRequest, so the two differ in
    /// base class as well as in Description.
    /// </summary>
    [MessageClass(AssignTerminalTagId.ChangeTerminalInfoRequest)]
    class ChangeTerminalInfoRequest : ClientRequestMessage
    {

        [MessageMember(AssignTerminalTagId.Description)]
        public string Description
        {
            get;
            set;
        }

        [MessageMember(AssignTerminalTagId.FileToken)]
        public string FileToken
        {
            get;
            set;
        }

        [MessageMember(AssignTerminalTagId.TerminalId)]
        public string TerminalId
        {
            get;
            set;
        }

        [MessageMember(AssignTerminalTagId.IsRecommendedPoster)]
        public bool IsRecommendedPoster
        {
            get;
            set;
        }

        public static new ChangeTerminalInfoRequest Convert(Message message)
        {
            return ConvertToMessage<ChangeTerminalInfoRequest>(message);
        }
    }

    /// <summary>
    /// Uses the ErrorMessage tag both as its class tag and as the tag of its ErrorMessage member.
    /// It is a different class from the member-less AfterSales DuplicatedNameResult, which lives in
    /// another namespace.
    /// </summary>
    [MessageClass(AssignTerminalTagId.ErrorMessage)]
    class DuplicatedNameResult : DictionaryMessage
    {

        [MessageMember(AssignTerminalTagId.ErrorMessage)]
        public string ErrorMessage
        {
            get;
            set;
        }

        /// <summary>
        /// Unlike the other Convert methods, this one is an instance method returning Message. It
        /// must be called on an existing object, and the result must be cast back to
        /// DuplicatedNameResult to read ErrorMessage.
        /// </summary>
        public Message Convert(Message message)
        {
            return ConvertToMessage<DuplicatedNameResult>(message);
        }
    }
    
    [MessageClass(AssignTerminalTagId.DuplicatedOrganizationNameResult)]
    class DuplicatedOrganizationNameResult : DictionaryMessage
    {
        /// <summary>
        /// Static like the others but typed as Message, so callers must cast to reach
        /// DuplicatedOrganizationNameResult. The class itself declares no members.
        /// </summary>
        public static new Message Convert(Message message)
        {
            return ConvertToMessage<DuplicatedOrganizationNameResult>(message);
        }
    }

    /// <summary>
    /// Carries a single KeyWord string and derives from DictionaryMessage rather than
    /// ClientRequestMessage.
    /// </summary>
    [MessageClass(AssignTerminalTagId.FindOrganizationByKeyWordRequest)]
    class FindOrganizationByKeyWordRequest : DictionaryMessage
    {

        [MessageMember(AssignTerminalTagId.KeyWord)]
        public string KeyWord
        {
            get;
            set;
        }

        public static new FindOrganizationByKeyWordRequest Convert(Message message)
        {
            return ConvertToMessage<FindOrganizationByKeyWordRequest>(message);
        }
    }

    /// <summary>
    /// Carries CountryName, ProvinceName and CityName as strings; FindOrganizationInfosResult is
    /// its counterpart by name.
    /// </summary>
    [MessageClass(AssignTerminalTagId.FindOrganizationInfosRequest)]
    class FindOrganizationInfosRequest : ClientRequestMessage
    {

        [MessageMember(AssignTerminalTagId.CountryName)]
        public string CountryName
        {
            get;
            set;
        }

        [MessageMember(AssignTerminalTagId.ProvinceName)]
        public string ProvinceName
        {
            get;
            set;
        }

        [MessageMember(AssignTerminalTagId.CityName)]
        public string CityName
        {
            get;
            set;
        }

        public static new FindOrganizationInfosRequest Convert(Message message)
        {
            return ConvertToMessage<FindOrganizationInfosRequest>(message);
        }
    }

    [MessageClass(AssignTerminalTagId.FindOrganizationInfosResult)]
    class FindOrganizationInfosResult : DictionaryMessage
    {
        /// <summary>
        /// The item tag comes from CommonTagId, not AssignTerminalTagId. The list is null on a new
        /// instance until assigned.
        /// </summary>
        [MessageListMember(AssignTerminalTagId.OrganizationInfos, CommonTagId.OrganizationInfo)]
        public IReadOnlyList<OrganBaseInfoMessage> OrganizationInfos
        {
            get;
            set;
        }

        public static new FindOrganizationInfosResult Convert(Message message)
        {
            return ConvertToMessage<FindOrganizationInfosResult>(message);
        }
    }

    /// <summary>
    /// Declares no members, so the class tag alone makes up the request; its counterpart by name
    /// carries a StorageUrl string.
    /// </summary>
    [MessageClass(AssignTerminalTagId.GetStorageURLRequest)]
    class GetStorageURLRequest : ClientRequestMessage
    {
        public static new GetStorageURLRequest Convert(Message message)
        {
            return ConvertToMessage<GetStorageURLRequest>(message);
        }
    }

    [MessageClass(AssignTerminalTagId.GetStorageURLResult)]
    class GetStorageURLResult : DictionaryMessage
    {

        /// <summary>
        /// The property is spelled StorageUrl while its tag is StorageURL; the MessageMember
        /// attribute names the tag, not the property.
        /// </summary>
        [MessageMember(AssignTerminalTagId.StorageURL)]
        public string StorageUrl
        {
            get;
            set;
        }

        public static new GetStorageURLResult Convert(Message message)
        {
            return ConvertToMessage<GetStorageURLResult>(message);
        }
    }

    /// <summary>
    /// Carries a TerminalName. Its result carries a TerminalUniqueId under the same tag that the
    /// assignment requests use.
    /// </summary>
    [MessageClass(AssignTerminalTagId.GetUniquedIdByTerminalNameRequest)]
    class GetUniquedIdByTerminalNameRequest : ClientRequestMessage
    {

        [MessageMember(AssignTerminalTagId.TerminalName)]
        public string TerminalName
        {
            get;
            set;
        }

        public static new GetUniquedIdByTerminalNameRequest Convert(Message message)
        {
            return ConvertToMessage<GetUniquedIdByTerminalNameRequest>(message);
        }
    }

    [MessageClass(AssignTerminalTagId.GetUniquedIdByTerminalNameResult)]
    public class GetUniquedIdByTerminalNameResult : DictionaryMessage
    {

        [MessageMember(AssignTerminalTagId.TerminalUniqueId)]
        public string TerminalUniqueId
        {
            get;
            set;
        }

        public static new GetUniquedIdByTerminalNameResult Convert(Message message)
        {
            return ConvertToMessage<GetUniquedIdByTerminalNameResult>(message);
        }
    }

    /// <summary>
    /// Declares no members, so only its PasswordError class tag sets it apart.
    /// </summary>
    [MessageClass(AssignTerminalTagId.PasswordError)]
    class PasswordErrorResult : DictionaryMessage
    {
        public static new PasswordErrorResult Convert(Message message)
        {
            return ConvertToMessage<PasswordErrorResult>(message);
        }
    }

    /// <summary>
    /// Holds a TerminalMessage, exposed as Terminal under the TerminalMessage tag, and IsAdd, which
    /// is false on a new instance until set.
    /// </summary>
    [MessageClass(AssignTerminalTagId.TerminalChangeNotification)]
    class TerminalChangeNotification : DictionaryMessage
    {

        [MessageMember(AssignTerminalTagId.TerminalMessage)]
        public TerminalMessage Terminal
        {
            get;
            set;
        }

        [MessageMember(AssignTerminalTagId.IsAdd)]
        public bool IsAdd
        {
            get;
            set;
        }

        public static new TerminalChangeNotification Convert(Message message)
        {
            return ConvertToMessage<TerminalChangeNotification>(message);
        }
    }

}
