// stubs/Server — stand-in for the vCloud server: the first data of the app's main tabs for the logged-in account —
// the exam records of the account's terminals — from StartData (courses: TrainingHandlers).
using System;
using System.Collections.Generic;
using System.Linq;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Messages.Client;
using Alsaren.vCloud.Protocol.Messages.Client.FrontPage.LectureContest;
using Alsaren.vCloud.Protocol.Messages.Client.Remedical.TerminialReords;

namespace Alsaren.vCloud.Stubs.Server.Handlers
{
    public static class TabHandlers
    {
        public static void Register(StandInServer server, StartData data)
        {
            var handlers = server.Handlers;
            handlers.Register<GetRecords8Request>((request, leaf) =>
            {
                var account = LoginHandlers.AccountOf(data, request);
                if (account == null) return CCR.SessionUnauthenticated;
                return new GetRecords8Success
                {
                    TerminalRecords = Page(RecordsOf(data, account), request.PageIndex, request.PageSize)
                        .Select(r => Record(data, r)).ToList(),
                };
            });
        }

        private static IEnumerable<RecordData> RecordsOf(StartData data, AccountData account) =>
            data.Records.Where(r => account.TerminalIds.Contains(r.TerminalId)).OrderByDescending(r => r.CreateTime);

        // Pages count from 0 (the app sends StartIndex / Count).
        internal static IEnumerable<T> Page<T>(IEnumerable<T> items, int pageIndex, int pageSize) =>
            pageSize > 0 ? items.Skip(pageIndex * pageSize).Take(pageSize) : items;

        internal static ExamRecordClientMessage Record(StartData data, RecordData record)
        {
            var terminal = data.Terminals.FirstOrDefault(t => t.Id == record.TerminalId);
            return new ExamRecordClientMessage
            {
                Id = record.Id, CreateTime = record.CreateTime, PatientId = record.PatientId,
                PatientFirstName = record.PatientFirstName, PatientLastName = record.PatientLastName,
                ExamId = record.ExamId, AccessionNumber = record.ExamId, PatientGender = record.PatientGender,
                PatientAge = record.PatientAge, PrelDiagnosis = record.Diagnosis, ExamDoctor = record.Doctor,
                TerminalDesc = terminal?.Description,
                OrganizationDesc = data.Organizations.FirstOrDefault(o => o.Id == terminal?.OrganizationId)?.Description,
                AIDiagnosisStatusList = new List<AIDiagnosisRecordInfoMessage>(), SharerIds = record.SharerIds.ToList(),
                CreatorUserId = string.Empty, CustomDoctor = string.Empty, PatientMobile = string.Empty,
            };
        }
    }

    public partial class RecordData
    {
        public string Id { get; set; }
        public string TerminalId { get; set; }
        public DateTime CreateTime { get; set; }
        public string PatientId { get; set; }
        public string PatientFirstName { get; set; }
        public string PatientLastName { get; set; }
        public string PatientGender { get; set; }
        public string PatientAge { get; set; }
        public string ExamId { get; set; }
        public string Diagnosis { get; set; }
        public string Doctor { get; set; }
    }

    public class PublicityData
    {
        public string Text1 { get; set; }
        public string Text2 { get; set; }
    }
}
