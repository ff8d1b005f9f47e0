/*
 * Defines the messages for looking up a user's terminal records and related documents: a request
 * with a user filter, a result with record entries and a total count, a terminal data reply,
 * patient and report documents, and the filter and entry types. Every type except
 * UserFilterMessage has a MessageClass tag and a static Convert that hides the base one and hands
 * the generic Message to DictionaryMessage.ConvertToMessage. UserFilterMessage only holds the
 * patient, user and date members that its two filter subclasses inherit.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Protocol.Messages.Client.Remedical.User
{
    /// <summary>
    /// Derives from FindPagedCollectionRequest and adds a user filter and a user id to what that
    /// base carries.
    /// </summary>
    [MessageClass(RemedicalTagId.GetUserTerminalRecords)]
    class FindUserTerminalRecordsRequest : FindPagedCollectionRequest
    {
        /// <summary>
        /// The filter travels under the RecordFilter tag, which UserTerminalRecordFilterMessage
        /// also takes as its class tag.
        /// </summary>
        [MessageMember(RemedicalTagId.RecordFilter)]
        public UserTerminalRecordFilterMessage Filter { get; set; }

        [MessageMember(RemedicalTagId.RdAccountId)]
        public string UserId { get; set; }

        public new static FindUserTerminalRecordsRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindUserTerminalRecordsRequest>(message);
        }
    }

    /// <summary>
    /// Declares the GetTerminalRecordsSuccess class tag, as GetRecordsSuccess does. It derives from
    /// DictionaryMessage directly and carries a total count instead of a last update time.
    /// </summary>
    [MessageClass(RemedicalTagId.GetTerminalRecordsSuccess)]
    class FindUserTerminalRecordsResult : DictionaryMessage
    {
        /// <summary>
        /// Entries sit under TerminalRecords, with each item under UserTerminalRecord, the class
        /// tag of UserTerminalRecordMessage.
        /// </summary>
        [MessageListMember(RemedicalTagId.TerminalRecords, RemedicalTagId.UserTerminalRecord)]
        public IReadOnlyList<UserTerminalRecordMessage> TerminalRecords { get; set; }

        [MessageMember(RemedicalTagId.TotalCount)]
        public int TotalCount { get; set; }

        public static new FindUserTerminalRecordsResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindUserTerminalRecordsResult>(message);
        }
    }

    /// <summary>
    /// Wraps a single DataMessage under the TerminalData tag.
    /// </summary>
    [MessageClass(RemedicalTagId.GetTerminalDataSuccess)]
    class GetDataSuccess : DictionaryMessage
    {
        [MessageMember(RemedicalTagId.TerminalData)]
        public DataMessage Data { get; set; }

        public new static GetDataSuccess Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetDataSuccess>(message);
        }
    }

    /// <summary>
    /// Patient document nested in ReportMessage under the Patient tag, which is also this class's
    /// own tag.
    /// </summary>
    [MessageClass(RemedicalTagId.Patient)]
    class PatientDocMessage : DictionaryMessage
    {
        #region Properties

        [MessageMember(RemedicalTagId.PatientId)]
        public string PatientId { get; set; }

        [MessageMember(RemedicalTagId.FirstName)]
        public string FirstName { get; set; }

        [MessageMember(RemedicalTagId.LastName)]
        public string LastName { get; set; }

        /// <summary>
        /// Birthday and IsMale are nullable, so unset values stay null rather than becoming
        /// DateTime.MinValue or false.
        /// </summary>
        [MessageMember(RemedicalTagId.Birthday)]
        public DateTime? Birthday { get; set; }

        [MessageMember(RemedicalTagId.IsMale)]
        public bool? IsMale { get; set; }

        #endregion

        #region Methods

        public new static PatientDocMessage Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<PatientDocMessage>(message);
        }

        #endregion
    }

    [MessageClass(RemedicalTagId.Report)]
    class ReportMessage : DictionaryMessage
    {
        #region Properties

        [MessageMember(RemedicalTagId.ExamDate)]
        public DateTime ExamDate { get; set; }

        [MessageMember(RemedicalTagId.UpdateTime)]
        public DateTime UpdateTime { get; set; }

        /// <summary>
        /// The property is named Creator but is bound to the Name tag.
        /// </summary>
        [MessageMember(RemedicalTagId.Name)]
        public string Creator { get; set; }

        [MessageMember(RemedicalTagId.PerformingPhysician)]
        public string PerformingPhysician { get; set; }

        [MessageMember(RemedicalTagId.ReferringPhysician)]
        public string ReferringPhysician { get; set; }

        [MessageMember(RemedicalTagId.Patient)]
        public PatientDocMessage PatientInfo { get; set; }

        #endregion

        #region Methods

        public new static ReportMessage Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<ReportMessage>(message);
        }

        #endregion
    }

    /// <summary>
    /// Adds report creator, performing and referring physician and a terminal record id to the
    /// inherited UserFilterMessage members, under the ResultFilter class tag.
    /// </summary>
    [MessageClass(RemedicalTagId.ResultFilter)]
    class UserDiagnosisResultFilterMessage : UserFilterMessage
    {
        #region Properties

        [MessageMember(RemedicalTagId.ReportCreator)]
        public string ReportCreator { get; set; }

        [MessageMember(RemedicalTagId.PerformingPhysician)]
        public string PerformingPhysician { get; set; }

        [MessageMember(RemedicalTagId.ReferringPhysician)]
        public string ReferringPhysician { get; set; }

        [MessageMember(RemedicalTagId.TerminalRecordId)]
        public string TerminalRecordId { get; set; }

        #endregion

        #region Methods

        public new static UserDiagnosisResultFilterMessage Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<UserDiagnosisResultFilterMessage>(message);
        }

        #endregion
    }

    /// <summary>
    /// Shared filter members with no class tag or Convert of its own; its subclasses supply both.
    /// </summary>
    class UserFilterMessage : DictionaryMessage
    {
        #region Properties

        [MessageMember(RemedicalTagId.LastName)]
        public string PatientLastName { get; set; }

        [MessageMember(RemedicalTagId.FirstName)]
        public string PatientFirstName { get; set; }

        /// <summary>
        /// Named PatientIdentityCardId yet bound to the PatientId tag, the tag other messages here
        /// use for the patient id.
        /// </summary>
        [MessageMember(RemedicalTagId.PatientId)]
        public string PatientIdentityCardId { get; set; }

        [MessageMember(RemedicalTagId.RdAccountId)]
        public string UserId { get; set; }

        [MessageMember(RemedicalTagId.StartDateTime)]
        public DateTime StartDateTime { get; set; }

        [MessageMember(RemedicalTagId.EndDateTime)]
        public DateTime EndDateTime { get; set; }

        #endregion
    }

    /// <summary>
    /// Shares the RecordFilter class tag with RecordFilterMessage, but holds single organization
    /// and terminal ids rather than id lists.
    /// </summary>
    [MessageClass(RemedicalTagId.RecordFilter)]
    class UserTerminalRecordFilterMessage : UserFilterMessage
    {
        #region Properties

        /// <summary>
        /// These two use CommonTagId tags, while the inherited members use RemedicalTagId tags.
        /// </summary>
        [MessageMember(CommonTagId.OrganizationId)]
        public string OrganizationId { get; set; }

        [MessageMember(CommonTagId.TerminalId)]
        public string TerminalId { get; set; }

        #endregion

        #region Methods

        public static new UserTerminalRecordFilterMessage Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<UserTerminalRecordFilterMessage>(message);
        }

        #endregion
    }

    /// <summary>
    /// One row of the user record result, with record id, organization and terminal names, patient
    /// id and names, creation time, and comment and report counts.
    /// </summary>
    [MessageClass(RemedicalTagId.UserTerminalRecord)]
    class UserTerminalRecordMessage : DictionaryMessage
    {
        #region Properties

        /// <summary>
        /// RecordId is read under the ID tag, not TerminalRecordId as in the exam record entries.
        /// </summary>
        [MessageMember(RemedicalTagId.ID)]
        public string RecordId { get; set; }

        [MessageMember(CommonTagId.OrganizationName)]
        public string OrganizationName { get; set; }

        [MessageMember(CommonTagId.TerminalName)]
        public string TerminalName { get; set; }

        [MessageMember(RemedicalTagId.PatientId)]
        public string PatientCardId { get; set; }

        [MessageMember(RemedicalTagId.FirstName)]
        public string PatientFirstName { get; set; }

        [MessageMember(RemedicalTagId.LastName)]
        public string PatientLastName { get; set; }

        [MessageMember(RemedicalTagId.CreateTime)]
        public DateTime CreateTime { get; set; }

        /// <summary>
        /// CommentCount and ReportCount are ints, so they read as zero when unset.
        /// </summary>
        [MessageMember(RemedicalTagId.CommentCount)]
        public int CommentCount { get; set; }
        [MessageMember(RemedicalTagId.ReportCount)]
        public int ReportCount { get; set; }

        #endregion

        #region Methods

        public new static UserTerminalRecordMessage Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<UserTerminalRecordMessage>(message);
        }

        #endregion
    }
}
