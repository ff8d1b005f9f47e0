// stubs/Server — stand-in for the vCloud server: the Exams tab's requests (the record list with its filters and pages,
// a record, its patient data and images, finishing and restoring a record, sharing it, image comments, quality
// control), answered from the records of StartData. Each record image is a VID file (project's Vid2 classes, a picture
// drawn with SkiaSharp and its measuring area) put into the stand-in storage over HTTP when the handlers are registered.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Common.Vid2;
using Alsaren.vCloud.Common.Vid2.Visuals;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.Client;
using Alsaren.vCloud.Protocol.Messages.Client.Remedical;
using Alsaren.vCloud.Protocol.Messages.Client.Remedical.Reports;
using Alsaren.vCloud.Protocol.Messages.Client.Remedical.TerminalDatas;
using Alsaren.vCloud.Protocol.Messages.Client.Remedical.TerminialReords;
using Alsaren.vCloud.Protocol.Messages.Common;
using Alsaren.vCloud.Protocol.Messages.Report;
using Alsaren.vCloud.Protocol.Messages.Terminal.Remedical.TerminialReords;
using SkiaSharp;

namespace Alsaren.vCloud.Stubs.Server.Handlers
{
    public static class ExamHandlers
    {
        public static void Register(StandInServer server, StartData data, string storageUrl)
        {
            var handlers = server.Handlers;
            try
            {
                PutImages(data, storageUrl);
            }
            catch (HttpRequestException e)
            {
                Console.WriteLine($"exam images not stored: {e.Message}");
            }

            handlers.Register<GetClientRecord11Request>((request, leaf) =>
            {
                var account = LoginHandlers.AccountOf(data, request);
                if (account == null) return CCR.SessionUnauthenticated;
                return new GetRecords11Success
                {
                    TerminalRecords = TabHandlers.Page(Filter(data, account, request.Filter), request.PageIndex, request.PageSize)
                        .Select(r => TabHandlers.Record(data, r)).ToList(),
                };
            });
            // The same search, with the ids of all the records it finds (the batch export's selection).
            handlers.Register<GetClientRecord10Request>((request, leaf) =>
            {
                var account = LoginHandlers.AccountOf(data, request);
                if (account == null) return CCR.SessionUnauthenticated;
                var records = Filter(data, account, request.Filter).ToList();
                return new GetRecords10Success
                {
                    TerminalRecords = TabHandlers.Page(records, request.PageIndex, request.PageSize).Select(r => TabHandlers.Record(data, r)).ToList(),
                    AllTerminalRecordIds = records.Select(r => r.Id).ToList(),
                };
            });
            handlers.Register<GetExamRecord1Request>((request, leaf) =>
            {
                var record = data.Records.FirstOrDefault(r => r.Id == request.ExamRecordId);
                if (record == null) return CCR.ObtainTerminalRecordFailed;
                var message = TabHandlers.Record(data, record);
                return new GetExamRecord1Result
                {
                    Id = record.Id, CreateTime = record.CreateTime, TerminalDesc = message.TerminalDesc,
                    OrganizationDesc = message.OrganizationDesc, PatientId = record.PatientId,
                    PatientFirstName = record.PatientFirstName, PatientLastName = record.PatientLastName,
                    ExamId = record.ExamId, AccessionNumber = record.ExamId,
                };
            });
            handlers.Register<GetPatientRecordDatasRequest11>((request, leaf) =>
            {
                var record = data.Records.FirstOrDefault(r => r.Id == request.TerminalRecordId);
                return new GetPatientRecordDatasSuccess9
                {
                    Datas = (record?.Images ?? new List<RecordImageData>())
                        .Where(i => request.CreateTime == DateTime.MinValue || i.CreateTime(record) < request.CreateTime)
                        .Select(i => ImageData(data, record, i, storageUrl)).ToList(),
                    Carotid3DDatas = new List<Carotid3DInfo1Message>(),
                };
            });
            handlers.Register<CheckFinishedRecordRequest>((request, leaf) => new CheckFinishRecordResult
            {
                IsFinishRecord = data.Records.FirstOrDefault(r => r.Id == request.TerminalRecordId)?.Finished ?? false,
            });
            handlers.Register<FinishRecordRequest>((request, leaf) => SetFinished(data, request.TerminalRecordId, true));
            handlers.Register<DeleteFinishedRecordRequest>((request, leaf) => SetFinished(data, request.TerminalRecordId, false));
            handlers.Register<ShareExamRecordRequest>((request, leaf) =>
            {
                var record = data.Records.FirstOrDefault(r => r.Id == request.TerminalRecordId);
                if (record == null) return CCR.ObtainTerminalRecordFailed;
                foreach (var id in request.ReceiverIds ?? new List<string>())
                {
                    if (!record.SharerIds.Contains(id)) record.SharerIds.Add(id);
                }

                return CCR.OK;
            });
            // No quality control in the data file: no groups.
            handlers.Register<GetQualityControlByRecordIdRequest2>((request, leaf) => new GetQualityControlByRecordIdResult2
            {
                IsSuccess = true, ErrMessage = string.Empty, QualityControlGroupDatas = new List<QualityControlGroupMessage2>(),
            });
            handlers.Register<GetQualityControlByDataIdRequest2>((request, leaf) => new GetQualityControlByDataIdResult2
            {
                IsSuccess = true, ErrMessage = string.Empty, QualityControlDatas = new List<QualityControlMessage2>(),
            });
            handlers.Register<GetReportQualityControlByRecordIdRequest>((request, leaf) => new GetReportQualityControlByRecordIdResult
            {
                IsSuccess = true, ErrMessage = string.Empty, QualityControlGroupDatas = new List<ReportQualityControlGroupMessage>(),
            });
        }

        private static Message SetFinished(StartData data, string recordId, bool finished)
        {
            var record = data.Records.FirstOrDefault(r => r.Id == recordId);
            if (record == null) return finished ? CCR.FinishTerminalRecordFailed : CCR.DeleteFinishedTerminalRecordFailed;
            record.Finished = finished;
            return CCR.OK;
        }

        // The records of the account's terminals that the filter lets through, newest first: the state (to do: not
        // finished; finished), the dates, organizations, terminals and a keyword in the patient's name, id or exam id.
        private static IEnumerable<RecordData> Filter(StartData data, AccountData account, RecordWithLabelsFilterMessage filter)
        {
            var records = data.Records.Where(r => account.TerminalIds.Contains(r.TerminalId) || r.SharerIds.Contains(account.Id));
            if (filter == null) return records.OrderByDescending(r => r.CreateTime);
            if (filter.FilterType == RecordFilterType.ToDo) records = records.Where(r => !r.Finished);
            if (filter.FilterType == RecordFilterType.Finished) records = records.Where(r => r.Finished);
            if (filter.StartDateTime != DateTime.MinValue) records = records.Where(r => r.CreateTime >= filter.StartDateTime.ToUniversalTime());
            if (filter.EndDateTime != DateTime.MinValue) records = records.Where(r => r.CreateTime <= filter.EndDateTime.ToUniversalTime());
            if (filter.OrganizationIds?.Count > 0)
                records = records.Where(r => filter.OrganizationIds.Contains(data.Terminals.FirstOrDefault(t => t.Id == r.TerminalId)?.OrganizationId));
            if (filter.TerminalIds?.Count > 0) records = records.Where(r => filter.TerminalIds.Contains(r.TerminalId));
            if (!string.IsNullOrEmpty(filter.Keyword))
                records = records.Where(r => new[] { r.PatientFirstName, r.PatientLastName, r.PatientId, r.ExamId }
                    .Any(s => s?.IndexOf(filter.Keyword, StringComparison.OrdinalIgnoreCase) >= 0));
            return records.OrderByDescending(r => r.CreateTime);
        }

        /// <summary>The patient of a record as the report and image messages carry it.</summary>
        internal static ReportPatientInfoMessage1 Patient(RecordData record)
        {
            int.TryParse(record.PatientAge, out var age);
            return new ReportPatientInfoMessage1
            {
                Id = record.PatientId, PatientId = record.PatientId, FirstName = record.PatientFirstName,
                LastName = record.PatientLastName, Age = record.PatientAge, IsMale = record.PatientGender == "Male",
                Birthday = new DateTime(record.CreateTime.Year - age, 1, 1, 0, 0, 0, DateTimeKind.Utc),
                AnimalDetail = new AnimalDetailMessage(),
                PatientUrInfo = new ReportPatientURInfoMessage(),
                PatientGynInfo = new ReportPatientGYNInfoMessage(),
                PatientObInfo = new ReportPatientOBInfoMessage(),
            };
        }

        private static ImageData7Message ImageData(StartData data, RecordData record, RecordImageData image, string storageUrl)
        {
            return new ImageData7Message
            {
                Id = image.Id, DataType = image.DataType, Application = image.Application,
                CreateTime = image.CreateTime(record), PatientInfo = Patient(record),
                PreviewFileToken = Token(storageUrl, image, "jpg"),
                Files = new List<ImageFileMessage>
                {
                    new ImageFileMessage { Id = image.Id + "-file", FileName = Token(storageUrl, image, "vid"), ImageQuality = ImageQuality.High, CreateTime = image.CreateTime(record) },
                },
                Comments = new List<ImageCommentMessage>(),
            };
        }

        // UFile tokens: the storage type, then the file's address, whose last "_" part before the dot is its id.
        private static string Token(string storageUrl, RecordImageData image, string extension) =>
            $"UFile!U${storageUrl}exam_{image.Id}.{extension}";

        // Puts each record image that the storage lacks: a VID file of one frame (two for a cine) and its preview.
        private static void PutImages(StartData data, string storageUrl)
        {
            using (var http = new HttpClient())
            {
                foreach (var record in data.Records)
                {
                    foreach (var image in record.Images)
                    {
                        var url = $"{storageUrl}exam_{image.Id}.vid";
                        if (http.Send(new HttpRequestMessage(HttpMethod.Head, url)).IsSuccessStatusCode) continue;
                        var frames = Enumerable.Range(0, image.DataType == VidType.Cine ? 2 : 1)
                            .Select(i => Picture($"{record.PatientFirstName} {record.PatientLastName}", image.Application, i)).ToList();
                        var file = System.IO.Path.GetTempFileName();
                        using (var vid = new AlsarenImageData(file, OperationMode.Create))
                        {
                            var application = new AlsarenApplication(image.Application, image.Application, image.Application, "General", false);
                            vid.AddProbe(new AlsarenProbe("C5-2", AlsarenProbeType.Convex, application, 30));
                            for (var i = 0; i < frames.Count; i++) vid.AddImage(Frame(i, frames[i]));
                        }

                        http.Send(new HttpRequestMessage(HttpMethod.Put, url) { Content = new ByteArrayContent(System.IO.File.ReadAllBytes(file)) });
                        http.Send(new HttpRequestMessage(HttpMethod.Put, $"{storageUrl}exam_{image.Id}.jpg") { Content = new ByteArrayContent(frames[0]) });
                        System.IO.File.Delete(file);
                    }
                }
            }
        }

        // A frame as a terminal stores it: the picture and its 2D visual, whose area is 16 cm wide and 12 cm deep.
        private static AlsarenImage Frame(int index, byte[] picture)
        {
            var image = new AlsarenImage(index, 320, 240, picture);
            var visual = new Alsaren2DVisual { DisplayMode = AlsarenDisplayMode.Normal };
            visual.LogicalCoordinates.Add(AlsarenVisualAreaType.Base, new AlsarenLogicalCoordinate(false, false, new AlsarenRect(0, 0, 16, 12), AlsarenUnit.cm, AlsarenUnit.cm));
            image.Visuals.Add(visual);
            return image;
        }

        // A grey fan with the patient's name and the application: a JPEG of 320 x 240.
        private static byte[] Picture(string patient, string application, int frame)
        {
            using (var surface = SKSurface.Create(new SKImageInfo(320, 240)))
            using (var paint = new SKPaint { Color = new SKColor(90, 90, 90), IsAntialias = true })
            using (var text = new SKPaint { Color = SKColors.White, TextSize = 16, IsAntialias = true })
            {
                var canvas = surface.Canvas;
                canvas.Clear(SKColors.Black);
                canvas.DrawArc(new SKRect(20, -180 + frame * 10, 300, 230), 55, 70, true, paint);
                canvas.DrawText(patient, 10, 20, text);
                canvas.DrawText(application, 10, 40, text);
                using (var image = surface.Snapshot())
                using (var jpeg = image.Encode(SKEncodedImageFormat.Jpeg, 80))
                {
                    return jpeg.ToArray();
                }
            }
        }
    }

    public partial class RecordData
    {
        /// <summary>Whether the record is finished (the Finished filter lists it; To-do the others).</summary>
        public bool Finished { get; set; }
        /// <summary>Account ids the record was shared with.</summary>
        public List<string> SharerIds { get; set; } = new List<string>();
        public List<RecordImageData> Images { get; set; } = new List<RecordImageData>();
    }

    public class RecordImageData
    {
        public string Id { get; set; }
        public VidType DataType { get; set; }
        public string Application { get; set; }

        /// <summary>Images follow their record by a minute each.</summary>
        public DateTime CreateTime(RecordData record) => record.CreateTime.AddMinutes(record.Images.IndexOf(this) + 1);
    }
}
