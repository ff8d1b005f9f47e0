/*
 * Declares the report request and response messages exchanged with the client. They cover adding a
 * report to a terminal record, listing reports by terminal record or by consultation record,
 * fetching one report by diagnosis-result id or by report code, and asking for the report storage
 * server URL. Each class is keyed by its MessageClass tag and binds its properties to ReportTagId
 * tags through MessageMember, or through MessageListMember, which gives a list tag and an item
 * tag. Every class hides the inherited static Convert with one of its own that passes the incoming
 * Message to DictionaryMessage.ConvertToMessage for its own type.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Messages.Report;

namespace Alsaren.vCloud.Protocol.Messages.Client.Remedical.Reports
{
	/// <summary>
	/// 2019.11.25 创建报告
	/// </summary>
	[MessageClass(ReportTagId.AddReport)]
    class AddReportRequest : DictionaryMessage
    {
        #region Properties
        [MessageMember(ReportTagId.RdAccountId)]
        public String UserId { get; set; }
        [MessageMember(ReportTagId.TerminalRecordId)]
        public String TerminalRecordId { get; set; }
        [MessageMember(ReportTagId.ReportInfo)]
        public ReportInfoMessage ReportInfo { get; set; }
        #endregion

        #region Static
        /// <summary>
        /// Declared with new, so it hides the inherited static Convert. Callers must name
        /// AddReportRequest.Convert to get this typed result, because a call made through a base
        /// type resolves to the base member.
        /// </summary>
        public static new AddReportRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<AddReportRequest>(message);
        }
        #endregion
    }
	[MessageClass(ReportTagId.AddReportSuccess)]
    class AddReportSuccess : DictionaryMessage
    {
        #region Properties
        /// <summary>
        /// ReportCode uses the same ReportCode tag as GetReportByCodeRequest.ReportCode.
        /// </summary>
        [MessageMember(ReportTagId.ReportCode)]
        public String ReportCode { get; set; }
        #endregion

        #region Static
        public static new AddReportSuccess Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<AddReportSuccess>(message);
        }
        #endregion
    }
	/// <summary>
	/// Unlike AddReportRequest, this request derives from ClientRequestMessage. It names a
	/// consultation record instead of a terminal record and keeps the user id under RdAccountId.
	/// </summary>
	[MessageClass(ReportTagId.GetConsultationReportsRequest)]
    class GetConsultationReportsRequest : ClientRequestMessage
    {
        #region Properties
        [MessageMember(ReportTagId.RdAccountId)]
        public String UserId { get; set; }
        [MessageMember(ReportTagId.ConsultationRecordId)]
        public String ConsultationRecordId { get; set; }
        #endregion

        #region Static
        public static new GetConsultationReportsRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetConsultationReportsRequest>(message);
        }
        #endregion
    }
	[MessageClass(ReportTagId.GetFinishedReportSuccess)]
    class GetFinishedReportSuccess : DictionaryMessage
    {
        #region Properties
        [MessageMember(ReportTagId.CreateTime)]
        public DateTime CreateDateTime { get; set; }
        /// <summary>
        /// Reports is read from a Reports list whose entries are tagged ReportInfo, the same list
        /// and item tags GetReportsSuccess uses, so both replies carry ReportInfoMessage entries
        /// the same way.
        /// </summary>
        [MessageListMember(ReportTagId.Reports, ReportTagId.ReportInfo)]
        public IReadOnlyList<ReportInfoMessage> Reports { get; set; }
        /// <summary>
        /// Has no MessageMember attribute, so it is not bound to any tag. It only exposes
        /// CreateDateTime as a nullable value, which therefore is never null.
        /// </summary>
        public DateTime? LastFinishedRecordCreateTime { get { return CreateDateTime; } }
        #endregion

        #region Override methods
        public static new GetFinishedReportSuccess Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetFinishedReportSuccess>(message);
        }
        #endregion
    }
	/// <summary>
	/// Keyed by ReportTagId.FindDiagnosisResult. The report code is its only member, with no user
	/// id alongside it.
	/// </summary>
	[MessageClass(ReportTagId.FindDiagnosisResult)]
    class GetReportByCodeRequest : DictionaryMessage
    {
        #region Properties
        [MessageMember(ReportTagId.ReportCode)]
        public String ReportCode { get; set; }
        #endregion

        #region Static
        public static new GetReportByCodeRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetReportByCodeRequest>(message);
        }
        #endregion
    }
	[MessageClass(ReportTagId.GetReport)]
    class GetReportRequest : ClientRequestMessage
    {
        #region Properties

        /// <summary>
        /// DiagnosisResultId is the request's only member.
        /// </summary>
        [MessageMember(ReportTagId.DiagnosisResultId)]
        public String DiagnosisResultId { get; set; }
        #endregion

        #region Override methods

        public static new GetReportRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetReportRequest>(message);
        }
        #endregion
    }
	[MessageClass(ReportTagId.GetReports)]
    class GetReportsRequest : DictionaryMessage
    {
        #region Properties
        /// <summary>
        /// Same two members and tags as AddReportRequest but without ReportInfo. Only the
        /// GetReports class tag tells the two apart.
        /// </summary>
        [MessageMember(ReportTagId.RdAccountId)]
        public String UserId { get; set; }
        [MessageMember(ReportTagId.TerminalRecordId)]
        public String TerminalRecordId { get; set; }
        #endregion

        #region Static
        public static new GetReportsRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetReportsRequest>(message);
        }
        #endregion
    }
	[MessageClass(ReportTagId.GetReportsSuccess)]
    class GetReportsSuccess : DictionaryMessage
    {
        #region Properties
        [MessageListMember(ReportTagId.Reports, ReportTagId.ReportInfo)]
        public IReadOnlyList<ReportInfoMessage> Reports { get; set; }
        #endregion

        #region Static
        public static new GetReportsSuccess Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetReportsSuccess>(message);
        }
        #endregion
    }
	/// <summary>
	/// 2019.9.3 获取云报告存储服务器
	/// </summary>
	[MessageClass(ReportTagId.GetStorageServer)]
    class GetReportStorageServerRequest : DictionaryMessage
    {
        /// <summary>
        /// The class declares no members, so the GetStorageServer class tag is the whole content of
        /// this request.
        /// </summary>
        public static new GetReportStorageServerRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetReportStorageServerRequest>(message);
        }
    }
	/// <summary>
	/// 2019.9.3 获取云报告存储服务器
	/// </summary>
	[MessageClass(ReportTagId.GetStorageServerResult)]
    class GetReportStorageServerResult : DictionaryMessage
    {
        /// <summary>
        /// ServerUrl, bound to StorageServerUrl, is the only data in this result.
        /// </summary>
        [MessageMember(ReportTagId.StorageServerUrl)]
        public String ServerUrl { get; set; }
        public static new GetReportStorageServerResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetReportStorageServerResult>(message);
        }
    }
	[MessageClass(ReportTagId.GetReportSuccess)]
    class GetReportSuccess : DictionaryMessage
    {
        #region Properties
        /// <summary>
        /// Holds a single ReportInfoMessage under the ReportInfo tag, whereas GetReportsSuccess
        /// holds a list of them.
        /// </summary>
        [MessageMember(ReportTagId.ReportInfo)]
        public ReportInfoMessage ReportInfo { get; set; }
        #endregion

        #region Override methods
        public static new GetReportSuccess Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetReportSuccess>(message);
        }
        #endregion
    }
} 
