using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Report;
using Alsaren.vCloud.Common.Client.Managers.Local;
using Alsaren.vCloud.Common.Client.Managers.Remedical.Measure;
using Alsaren.vCloud.Common.Client.Managers.Report;
using Alsaren.vCloud.Common.Client.Plugins.Remedical.ViewModels;
using Alsaren.vCloud.Common.Client.Plugins.Remedical.ViewModels.Measure;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Infrastructures.CommonClass;
using SkiaSharp;
using Xunit;

namespace Alsaren.vCloud.Tests
{
    /// <summary>
    /// A record of doctor's Exams tab (term-01's records in start-data.json): measures on its image (a frame of
    /// 320 x 240 whose area the stand-in server makes 16 cm wide) and the frame saved with them, finishing it from its
    /// row's menu, and a report saved, then opened from the record's list and submitted with no image; the AI
    /// wording a report gets for a lesion.
    /// </summary>
    [Collection("Forms")]
    public class ExamRecordTests
    {
        /// <summary>Opens the first image of Dumitru's exam from the To do list.</summary>
        static void OpenDumitrusFirstImage(MobileApp app)
        {
            ExamsTests.Filter(app, "Todo.png");
            app.Do("tap", "Dumi");
            var images = Regex.Matches(app.WaitFor("Female"), @"\[(\d+)\] image: picture").Select(m => m.Groups[1].Value).ToList();
            app.Do("tap " + images[images.Count - 2]);
            app.WaitFor("1/1");
        }

        [Fact]
        public Task MeasuresOnAnImageShowTheirUnitsAndSaveKeepsTheFrameWithThem() => ExamsTests.AsDoctor(async app =>
        {
            OpenDumitrusFirstImage(app);
            var screen = app.Do("tap", "Measure");
            Assert.Contains("1.Line:  0.000 cm", screen);

            // The first cross stands at the frame's centre: a tap there sets it, a second tap sets the other end 4.8 cm
            // right of it and 3.6 cm below (the frame, 16 cm wide, as the draw manager lays it on the canvas).
            var canvas = Regex.Match(screen, @"\[(\d+)\] canvas").Groups[1].Value;
            var frame = app.Manager<IDrawManager>().DrawingRect;
            float x = frame.Left + frame.Width / 2, y = frame.Top + frame.Height / 2, perCm = frame.Width / 16;
            app.Do(FormattableString.Invariant($"type {canvas} {x},{y}"));
            screen = app.Do(FormattableString.Invariant($"type {canvas} {x + 4.8f * perCm},{y + 3.6f * perCm}"));
            Assert.Contains("1.Line:  6.000 cm", screen);

            // Save draws the line onto the frame and keeps it among the record's local images (Write report lists them).
            var localImages = app.Manager<ILocalExamImageManager>();
            Assert.Contains("Saved.", app.Do("tap", "Save"));
            var saved = localImages.GetLocalExamImageByExamRecordId("rec-002").ToList();
            using (var bitmap = SKBitmap.Decode(Assert.Single(saved).ImageBytes))
                Assert.Contains(SKColors.Yellow, bitmap.Pixels); // the line's crosses and value
            localImages.Delete(saved);

            // A square of 6 cm a side traced from the first cross (its left side's middle) reads 36 cm².
            app.Do("tap", "Trace area");
            app.Do(FormattableString.Invariant($"type {canvas} {x},{y}"));
            float left = x, right = x + 6 * perCm, top = y - 3 * perCm, bottom = y + 3 * perCm;
            screen = app.Do(FormattableString.Invariant(
                $"type {canvas} {x},{y} {left},{top} {right},{top} {right},{bottom} {left},{bottom} {x},{y}"));
            Assert.Contains("2.Trace area: 36.000 cm²", screen);
            app.Do("tap", "Exit");
            app.Do("back");
            app.Do("back");
            await Task.CompletedTask;
        });

        /// <summary>A clinical image of a record whose upload the server does not take stays on the phone, its tile
        /// free for another try.</summary>
        [Fact]
        public Task AClinicalImageTheServerDidNotTakeStaysOnThePhone() => ExamsTests.AsDoctor(async app =>
        {
            var records = app.Manager<IExamRecordManager>();
            var images = app.Manager<ILocalExamImageManager>();
            var record = records.GetExamRecordById("rec-002");
            var selected = records.SelectedExamRecord;
            var folder = System.IO.Path.Combine(app.Manager<Alsaren.vCloud.Common.Client.Common.Interfaces.IPlatformManager>().AccountIdFolder,
                "RealTimeRecords", record.Id, "Images");
            System.IO.Directory.CreateDirectory(folder);
            System.IO.File.WriteAllBytes(System.IO.Path.Combine(folder, "clip-1.jpg"), new byte[] { 1, 2, 3 });
            System.IO.File.WriteAllBytes(System.IO.Path.Combine(folder, "clip-1.vid"), new byte[] { 1, 2, 3 });
            records.SelectedExamRecord = record;
            var page = new LocalRemedicalImagesViewModel { ExamRecord = record };
            try
            {
                images.AddLocalRemedicalImage("clip-1", null);
                TerminalsTests.Until(app, () => page.Images.Count == 1);
                page.Images[0].IsSelected = true;
                var ended = new TaskCompletionSource<bool>();
                images.LocalRemedicalUploadStateChanged += (sender, e) => { if (!e.IsUploading) ended.TrySetResult(true); };
                page.SubmitCommand.Execute(null); // the stand-in server does not answer the record's new image
                Assert.Same(ended.Task, await Task.WhenAny(ended.Task, Task.Delay(60000)));
                TerminalsTests.Until(app, () => !page.Images.Any(i => i.IsUploading));
                Assert.Equal("clip-1", Assert.Single(page.Images).Id);
            }
            finally
            {
                images.DeleteLocalRemedical(page.Images.Select(i => i.RecordImage).ToList());
                page.Dispose();
                records.SelectedExamRecord = selected;
                System.IO.Directory.Delete(folder, true);
            }
        });

        [Fact]
        public Task AnnotationTextStandsWhereTheFingerFirstTouches() => ExamsTests.AsDoctor(async app =>
        {
            OpenDumitrusFirstImage(app);
            var screen = app.Do("tap", "Annotation");
            var canvas = Regex.Match(screen, @"\[(\d+)\] canvas").Groups[1].Value;

            // The entry's focus (which the text screen does not give) starts a text box; the first touch places it.
            var comments = TerminalsTests.Shown<MeasureDisplayPageViewModel>(app).FeaturesViewModel.CommentsViewModel;
            app.Loop.Invoke(comments.StartDrawingShape);
            app.Do("type", "entry: <Annotation>", "Cyst");
            app.Do("type " + canvas + " 300,200");
            var text = Assert.IsType<TextRectangle>(app.Manager<IDrawManager>().CurrentShape);
            Assert.Equal("Cyst", text.Text);
            Assert.Equal(300, text.GetAnnotationPoint().X, 1);
            Assert.Equal(200, text.GetAnnotationPoint().Y, 1);
            app.Do("tap", "Annotation");
            app.Do("back");
            app.Do("back");
            await Task.CompletedTask;
        });

        [Fact]
        public Task RecordMarkedAsFinishedLeavesToDoAndWithdrawBringsItBack() => ExamsTests.AsDoctor(async app =>
        {
            var record = app.Data.Records.Single(r => r.Id == "rec-002");
            var todo = ExamsTests.Rows(ExamsTests.Filter(app, "Todo.png"));
            Assert.Contains("Dumi", app.Settle());

            app.Do("tap", "Images/Menu.png"); // Dumitru's row, the newest
            app.Do("tap", "button: Mark as finished");
            var screen = ExamsTests.Listed(app); // the row leaves once the server has finished the record
            Assert.True(record.Finished);
            Assert.Equal(todo - 1, ExamsTests.Rows(screen));
            Assert.DoesNotContain("Dumi", screen);

            screen = ExamsTests.Filter(app, "Finish.png");
            Assert.Contains("Dumi", screen);
            app.Do("tap", "Images/Menu.png");
            app.Do("tap", "button: Withdraw");
            screen = ExamsTests.Listed(app);
            Assert.False(record.Finished);
            Assert.DoesNotContain("Dumi", screen);
            Assert.Contains("Dumi", ExamsTests.Filter(app, "Todo.png"));
            await Task.CompletedTask;
        });

        [Fact]
        public Task ReportWithNoImageAsksFirstAndCommitsOnlyOnYes() => ExamsTests.AsDoctor(async app =>
        {
            var reports = app.Manager<IvCloudClientManager>().Report;
            var before = (await reports.NewGetReportsAsync("rec-001")).Count();
            var menus = Regex.Matches(ExamsTests.Filter(app, "Todo.png"), @"\[(\d+)\] image: [^\n]*Images/Menu.png");
            app.Do("tap " + menus[1].Groups[1].Value); // Pop's row (rec-001), the second newest
            app.Do("tap", "button: Write report");
            app.WaitFor("=== ReportDesignPage ===");
            ExamsTests.ReportLoaded(app);

            // Saved, the report is a local one that keeps the page's template; the record's list opens it again.
            app.Do("tap", "button: Save");
            Assert.NotNull(app.Manager<INewReportManager>().ReportInfos.Single().Template);
            app.Do("tap " + menus[1].Groups[1].Value);
            app.Do("tap", "button: Write report");
            app.WaitFor("Local report");
            app.Do("tap", "Local report");
            app.WaitFor("=== ReportDesignPage ===");
            ExamsTests.ReportLoaded(app);

            Assert.Contains("Continue without images?", app.Do("tap", "button: Submit"));
            Assert.Contains("=== ReportDesignPage ===", app.Do("tap", "button: No"));
            Assert.Equal(before, (await reports.NewGetReportsAsync("rec-001")).Count());
            app.Do("tap", "button: Submit");
            Assert.DoesNotContain("=== ReportDesignPage ===", app.Do("tap", "button: Yes"));
            // Yes only queues the report on the report uploader, which commits it to the server on a thread of its own.
            TerminalsTests.Until(app, () => Task.Run(() => reports.NewGetReportsAsync("rec-001")).Result.Count() > before);
            Assert.Equal(before + 1, (await reports.NewGetReportsAsync("rec-001")).Count());
            app.Do("back");
        });

        [Fact]
        public Task AReportTheServerRefusesEndsAsFailedNotAsUploaded() => ExamsTests.AsDoctor(async app =>
        {
            var menus = Regex.Matches(ExamsTests.Filter(app, "Todo.png"), @"\[(\d+)\] image: [^\n]*Images/Menu.png");
            app.Do("tap " + menus[2].Groups[1].Value); // Manole's row (rec-021), the third newest, with no report yet
            app.Do("tap", "button: Write report");
            app.WaitFor("=== ReportDesignPage ===");
            ExamsTests.ReportLoaded(app);
            Assert.Contains("Continue without images?", app.Do("tap", "button: Submit"));

            // The record is gone from the server by the time the report reaches it, so the server refuses the report.
            var uploader = app.Manager<INewReportManager>().ReportUploader;
            var states = new List<UploadState>();
            EventHandler<UploadStateChangedEventArgs> onChanged = (sender, e) => { lock (states) states.Add(e.UploadInfo.UploadState); };
            var record = app.Data.Records.Single(r => r.Id == "rec-021");
            var index = app.Data.Records.IndexOf(record);
            uploader.UploadStateChanged += onChanged;
            app.Data.Records.Remove(record);
            try
            {
                app.Do("tap", "button: Yes");
                TerminalsTests.Until(app, () => { lock (states) return states.Contains(UploadState.ReportUploadFailed) || states.Contains(UploadState.ReportUploadSuccess); });
                await Task.Delay(500); // a later state, if one comes
                lock (states)
                {
                    Assert.Contains(UploadState.ReportUploadFailed, states);
                    Assert.Equal(UploadState.ReportUploadFailed, states.Last());
                }
            }
            finally
            {
                uploader.UploadStateChanged -= onChanged;
                app.Data.Records.Insert(index, record);
            }
            app.Do("back");
        });

        [Fact]
        public Task AReportQueuedToKeepItsDraftKeepsItWhenTheNextUploadCleansItsOwn() => ExamsTests.AsDoctor(async app =>
        {
            var manager = app.Manager<INewReportManager>();
            var records = app.Manager<IExamRecordManager>().ExamRecords;
            manager.InitializeReportData(records.Single(r => r.Id == "rec-005"));
            var kept = manager.ReportData;
            manager.SaveReportCache(kept.NewReportInfo);
            var draft = System.IO.Path.Combine(app.Manager<Alsaren.vCloud.Common.Client.Common.Interfaces.IPlatformManager>().AccountIdFolder,
                "ExamRecords", "rec-005", ReportStorage.ReportFolder, "ReportCache.json");
            Assert.True(System.IO.File.Exists(draft));
            manager.InitializeReportData(records.Single(r => r.Id == "rec-007"));
            var cleaned = manager.ReportData;

            // The second upload is queued while the first is on its way to the server.
            var uploader = manager.ReportUploader;
            var succeeded = 0;
            EventHandler<UploadStateChangedEventArgs> onChanged = (sender, e) =>
            {
                if (e.UploadInfo.UploadState == UploadState.ReportUploading && e.UploadInfo.NewReportInfo == kept.NewReportInfo)
                    uploader.Upload(cleaned, true);
                if (e.UploadInfo.UploadState == UploadState.ReportUploadSuccess)
                    Interlocked.Increment(ref succeeded);
            };
            uploader.UploadStateChanged += onChanged;
            try
            {
                await uploader.Upload(kept, false);
                TerminalsTests.Until(app, () => Volatile.Read(ref succeeded) == 2);
                Assert.True(System.IO.File.Exists(draft));
            }
            finally
            {
                uploader.UploadStateChanged -= onChanged;
                manager.CleanReportCache("rec-005");
            }
        });

        [Fact]
        public Task DeletingAllRemoteImagesRemovesTheStoredOnes() => MobileApp.AsAccount("doctor", "doctor123", app =>
        {
            var data = app.Manager<ILocalDataManager>();
            data.Store(new RemoteImage { TerminalRecordId = "rec-002", TerminalDataId = "data-x", ImageBytes = new byte[] { 1, 2 } });
            Assert.NotNull(data.Get<RemoteImage>("rec-002|data-x"));
            data.DeleteAll<RemoteImage>();
            Assert.Null(data.Get<RemoteImage>("rec-002|data-x"));
        });

        [Fact]
        public void AILipomaOfZeroSizeGetsThePlainWording()
        {
            MobileApp.Current.Settle(); // the app's English texts
            var lipoma = new DetectedObjectInfo(AILabelEnum.Lipoma, 0.9f, null, new List<VcloudPoint>())
            {
                Descriptions = new List<AIDiagnosisDescriptionInfo>
                {
                    new AIDiagnosisDescriptionInfo
                    {
                        DescriptionType = EnumDescriptionType.LesionSize,
                        Description = "{\"HorizontalLengthInPixel\":0,\"VerticalLengthInPixel\":0}"
                    }
                }
            };
            var result = new AIDiagResultInfo
            {
                AIDiagResult = new AIDiagResultPerImgInfo
                {
                    OrganDiagResults = new[] { new AIDiagResultPerOrganInfo { DetectedObjects = new[] { lipoma } } }
                }
            };

            var text = Regex.Replace(AIReportDescriptionBuilder.GetLesionDescription(result, 1, 0.05,
                new BreastImageLocationInfo("Left", "Left")).Description, @"\s+", " ");
            Assert.Contains("A lipoma is seen in the", text);
            Assert.DoesNotContain("0cm x 0cm", text);
        }
    }
}
