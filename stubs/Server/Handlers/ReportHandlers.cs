// stubs/Server — stand-in for the vCloud server: exam reports and report templates. The templates of
// Handlers/reports.json are built with the project's report template classes and put into the stand-in storage as JSON
// files (the account detail names them, the app downloads them); reports the app commits are kept per record and
// listed back; the report storage is the stand-in object storage; a share link is made for a report or image that
// exists.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Common.Storage.ObjectStorageInfo;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.Client;
using Alsaren.vCloud.Protocol.Messages.Client.Account;
using Alsaren.vCloud.Protocol.Messages.Client.Remedical.Reports;
using Alsaren.vCloud.Protocol.Messages.Client.Share;
using Alsaren.vCloud.Protocol.Messages.Report;
using Alsaren.vCloud.Report.Shared.Interfaces;
using Alsaren.vCloud.Report.Shared.Models;
using Newtonsoft.Json;

namespace Alsaren.vCloud.Stubs.Server.Handlers
{
    public static class ReportHandlers
    {
        private static readonly Lazy<List<TemplateData>> templates = new Lazy<List<TemplateData>>(() =>
            JsonConvert.DeserializeAnonymousType(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Handlers", "reports.json")),
                new { Templates = new List<TemplateData>() }).Templates);

        /// <summary>The report templates every account has (the first is its default).</summary>
        public static IReadOnlyList<TemplateData> Templates => templates.Value;

        public static void Register(StandInServer server, StartData data, string storageUrl)
        {
            var handlers = server.Handlers;
            // Record id → the reports committed on it, in order.
            var reports = new ConcurrentDictionary<string, List<NewReportInfoMessage4>>();
            var codes = 0;
            try
            {
                PutTemplates(storageUrl);
            }
            catch (HttpRequestException e)
            {
                Console.WriteLine($"report templates not stored: {e.Message}");
            }

            handlers.Register<NewGetReportsRequest4>((request, leaf) =>
            {
                if (LoginHandlers.AccountOf(data, request) == null) return CCR.SessionUnauthenticated;
                var list = reports.GetOrAdd(request.TerminalRecordId ?? string.Empty, id => new List<NewReportInfoMessage4>());
                lock (list) return new NewGetReportsSuccess4 { Reports = list.ToList() };
            });
            // A report sent again (same id) replaces the one committed before.
            handlers.Register<NewAddReportRequest4>((request, leaf) =>
            {
                if (LoginHandlers.AccountOf(data, request) == null) return CCR.SessionUnauthenticated;
                if (request.ReportInfo == null || data.Records.All(r => r.Id != request.TerminalRecordId)) return CCR.ObtainTerminalRecordFailed;
                var list = reports.GetOrAdd(request.TerminalRecordId, id => new List<NewReportInfoMessage4>());
                lock (list)
                {
                    list.RemoveAll(r => r.Id == request.ReportInfo.Id);
                    list.Add(request.ReportInfo);
                }

                Console.WriteLine($"report {request.ReportInfo.Id} committed on {request.TerminalRecordId}");
                return new AddReportSuccess { ReportCode = "R" + System.Threading.Interlocked.Increment(ref codes).ToString("D5") };
            });
            // Every report server type is the stand-in object storage ("reports" bucket).
            handlers.Register<GetReportServersRequest2>((request, leaf) => new GetReportServersResult2
            {
                StorageType = StorageType.ObjectStorage,
                StorageConfig = JsonConvert.SerializeObject(new StorageConfig
                {
                    StorageUploadConfig = new StorageUploadConfig { UrlBucket = storageUrl + "reports/", StorageNodes = new List<StorageNode>() },
                    StorageNodeItems = new List<StorageNodeItem>(),
                }),
                EntityMessages = (request.ServerTypes ?? new List<ReportServerType>())
                    .Select(t => new ServerInfoMessage { ServerType = t, ServerUrl = storageUrl }).ToList(),
            });
            handlers.Register<GetShareInfoRequest>((request, leaf) =>
            {
                var report = reports.Values.SelectMany(l => { lock (l) return l.ToList(); }).FirstOrDefault(r => r.Id == request.PrimaryKey);
                var image = data.Records.SelectMany(r => r.Images).FirstOrDefault(i => i.Id == request.PrimaryKey);
                if (report == null && image == null) return CCR.StorageFileNotExists;
                return new GetShareInfoSuccess
                {
                    Url = $"{storageUrl}share/{request.ShareType}/{request.PrimaryKey}",
                    Title = report != null ? "ShareReportRemark" : "ShareImageRemark",
                    Text = request.PrimaryKey,
                    ImageUrl = string.Empty,
                };
            });
        }

        /// <summary>The account detail's list of report templates: their names and the tokens of their files.</summary>
        public static List<ReportTemplateInfoMessage> TemplateInfos(string storageUrl) => Templates.Select(t => new ReportTemplateInfoMessage
        {
            Id = t.Id, ReportTemplateName = t.Name, ReportTemplateUrl = $"UFile!U${storageUrl}reporttemplate_{t.Id}.json",
        }).ToList();

        private static void PutTemplates(string storageUrl)
        {
            using (var http = new HttpClient())
            {
                foreach (var template in Templates)
                {
                    var json = new ReportTemplateJsonSerializer().GetSerializeJson(Document(template));
                    http.Send(new HttpRequestMessage(HttpMethod.Put, $"{storageUrl}reporttemplate_{template.Id}.json")
                    {
                        Content = new StringContent(json),
                    }).EnsureSuccessStatusCode();
                }
            }
        }

        // A paragraph a line: its text, then the element the tag names (a date, the image list, or a text input).
        private static ReportTemplateDocument Document(TemplateData template)
        {
            var document = new ReportTemplateDocument { Id = template.Id, Name = template.Name, Author = "vCloud" };
            foreach (var line in template.Lines)
            {
                var tag = (ElementTag)typeof(ElementTag).GetField(line.Tag, BindingFlags.Public | BindingFlags.Static).GetValue(null);
                var paragraph = new Paragraph(document);
                paragraph.AddElement(new StaticText(paragraph) { Text = line.Text + ": " });
                if (tag.Equals(ElementTag.ReportImages))
                {
                    document.AddBlock(paragraph);
                    paragraph = null;
                    document.AddBlock(new InputImageList(document) { Tag = tag, Column = 2 });
                    continue;
                }

                paragraph.AddElement(tag.Equals(ElementTag.PatientExamDate)
                    ? (IInLineElemnt)new Report.Shared.Models.DateTimeElement(paragraph) { Tag = tag }
                    : new InputText(paragraph) { Tag = tag });
                document.AddBlock(paragraph);
            }

            return document;
        }
    }

    public class TemplateData
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public List<TemplateLine> Lines { get; set; } = new List<TemplateLine>();
    }

    public class TemplateLine
    {
        public string Text { get; set; }
        /// <summary>The name of an ElementTag (PatientName, ReportDescription, ReportImages, ...).</summary>
        public string Tag { get; set; }
    }
}
