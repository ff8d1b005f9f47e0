/*
 * Drives the doctor's Exams tab through MobileApp, where Do and WaitFor return screen dumps that
 * the tests search with regular expressions. AsDoctor signs in as the doctor and opens the tab
 * before each job, and its second delegate puts rec-002 back to unfinished afterwards. Rows,
 * Filter, Listed and ReportLoaded are shared with ExamRecordTests so that both classes count rows
 * and wait in the same way. The tests cover paging and filtering, opening a record's image,
 * writing, submitting and previewing a report, the report editor's loading state, and the
 * consultation report editor's templates and cache. They also cover template fallback and
 * forwarding a record as a chat message.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Community;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.RemoteConsultation;
using Alsaren.vCloud.Common.Client.Plugins.Report.ViewModels;
using Alsaren.vCloud.Common.Vid2;
using Alsaren.vCloud.Report.Shared.Models;
using Xunit;

namespace Alsaren.vCloud.Tests
{
    /// <summary>
    /// Doctor's Exams tab against the stand-in server's records of term-01 (start-data.json), their images in
    /// the stand-in storage, the report template of reports.json and the embedded diagnosis terms.
    /// </summary>
    [Collection("Forms")]
    public class ExamsTests
    {
        /// <summary>
        /// Each record row shows this room name, so counting its occurrences in a dump counts the
        /// rows. AsDoctor also waits for it as the sign that the tab has its first rows.
        /// </summary>
        const string Row = "Ultrasound room 1";

        /// <summary>
        /// The second delegate sets rec-002 back to unfinished and settles the app, so a test that
        /// finishes the record still leaves later tests a To do list that holds it.
        /// </summary>
        internal static Task AsDoctor(Func<MobileApp, Task> job) => MobileApp.AsAccount("doctor", "doctor123", async app =>
        {
            // The job starts only once the Row text is on screen, so every test begins with the
            // tab's first answer already shown.
            app.Do("tap", "button: Exams");
            app.WaitFor(Row);
            await job(app);
        }, app =>
        {
            app.Data.Records.Single(r => r.Id == "rec-002").Finished = false; // the report test finishes it
            app.Settle();
        });

        /// <summary>
        /// Regex.Escape keeps the name literal. For example, a dump holding three rows of the room
        /// gives 3.
        /// </summary>
        internal static int Rows(string screen) => Regex.Matches(screen, Regex.Escape(Row)).Count;

        // Taps the last item whose line contains the text (a page's title often repeats an item's text above it).
        static string TapLast(MobileApp app, string text) =>
            app.Do("tap " + Regex.Matches(app.Settle(), @"\[(\d+)\] [^\n]*" + Regex.Escape(text)).Last().Groups[1].Value);

        internal static string Filter(MobileApp app, string menuImage)
        {
            app.Do("tap", "ShowMenu.png");
            app.Do("tap", menuImage);
            return Listed(app);
        }

        // The tab asks the server for its rows (a filter, Load more, finishing or withdrawing a record) and shows
        // "(refreshing …)" until the answer is in; the rows on the screen are the answer once it no longer does.
        internal static string Listed(MobileApp app) => app.WaitFor("(pull down to refresh)");

        // The report page fetches the record's report data on a worker thread once it shows; Save, Submit and the
        // image picker refuse while it is busy.
        internal static void ReportLoaded(MobileApp app) =>
            TerminalsTests.Until(app, () => !TerminalsTests.Shown<NewReportEditorPageViewModel>(app).IsBusy);

        /// <summary>
        /// The expected set repeats the tab's rule: term-01's records created in the last 30 days,
        /// in local time.
        /// </summary>
        [Fact]
        public Task TabListsAPageLoadsMoreAndNarrowsByStateAndDate() => AsDoctor(async app =>
        {
            // The tab opens on the last month (Setting.conf's SearchInterval): 20 a page, then the rest.
            var records = app.Data.Records.Where(r => r.TerminalId == "term-01"
                && r.CreateTime.ToLocalTime() >= DateTime.Today.AddDays(-30)).ToList();
            // The first page is capped at 20. With 27 records in range, the tab shows 20 rows, and
            // Load more brings the count to 27.
            Assert.Equal(Math.Min(20, records.Count), Rows(app.Settle()));
            app.Do("tap", "button: Load more");
            Assert.Equal(records.Count, Rows(Listed(app)));

            // Each state filter shows the matching share of the same records, so the two counts
            // add up to the full list.
            Assert.Equal(records.Count(r => !r.Finished), Rows(Filter(app, "Todo.png")));
            Assert.Equal(records.Count(r => r.Finished), Rows(Filter(app, "Finish.png")));

            // The first date field starts empty and the second shows today's date, which is why
            // each field is found by a different label when the range is typed in.
            app.Do("tap", "button: Filter");
            app.Do("type", "date: ", "2026-12-01");
            app.Do("type", "date: " + DateTime.Today.ToString("yyyy-MM-dd"), "2026-12-05");
            app.Do("tap", "button: OK");
            var screen = Listed(app);
            // The Finish filter chosen above is still active, so the expected rows are the
            // finished records whose local date falls within the typed range, both ends included.
            var expected = app.Data.Records.Where(r => r.TerminalId == "term-01" && r.Finished && r.CreateTime.ToLocalTime().Date >= new DateTime(2026, 12, 1)
                && r.CreateTime.ToLocalTime().Date <= new DateTime(2026, 12, 5)).ToList();
            // This guard keeps the count check from passing on an empty list.
            Assert.NotEmpty(expected);
            Assert.Equal(expected.Count, Rows(screen));
            await Task.CompletedTask;
        });

        /// <summary>
        /// Opens Dumitru's To do record, then taps the picture second from the end of the patient
        /// page's list.
        /// </summary>
        [Fact]
        public Task ToDoRecordOpensItsPatientPageAndAnImageFromTheStorage() => AsDoctor(async app =>
        {
            Filter(app, "Todo.png");
            app.Do("tap", "Dumi");
            var patient = app.WaitFor("Female");
            Assert.Contains("=== PatientPage ===", patient);

            var images = Regex.Matches(patient, @"\[(\d+)\] image: picture").Select(m => m.Groups[1].Value).ToList();
            Assert.Contains("=== AlsarenDisplayPage ===", app.Do("tap " + images[images.Count - 2]));
            Assert.Contains("1/1", app.WaitFor("1/1"));
            // The display channel holds just the one image, decoded from the stored bytes at the
            // frame's 320-pixel width.
            var channel = app.Manager<IDisplayChannelManager>().CurrentDisplayChannel;
            Assert.Equal(1, channel.ImageCount);
            Assert.Equal(320, AlsarenImage.FromBytes(channel.GetImageData(0)).Width);
            app.Do("back");
            app.Do("back");
            await Task.CompletedTask;
        });

        [Fact]
        public Task ReportFromTheTemplateWithATermAndAnImageIsCommittedListedAndPreviewed() => AsDoctor(async app =>
        {
            // The page uses the account's "General ultrasound" template, so the term picked below
            // lands in a known section.
            Assert.Contains(app.Manager<IReportTemplateManager>().ReportTemplates, t => t.Name == "General ultrasound");
            Filter(app, "Todo.png");
            app.Do("tap", "Images/Menu.png");
            app.Do("tap", "button: Write report");
            Assert.Contains("=== ReportDesignPage ===", app.WaitFor("=== ReportDesignPage ==="));
            ReportLoaded(app);

            app.Do("tap", "button: Select term");
            // TapLast is needed because the term page's title repeats "Abdomen" above the item.
            TapLast(app, "Abdomen");
            app.Do("tap", "Liver");
            app.Do("tap", "diffusely increased echogenicity");
            Assert.Contains("Hepatic steatosis.", app.Do("tap", "button: Finish"));

            app.Do("tap", "AddMember.png");
            app.Do("tap", "switch: off");
            Assert.Contains("check box: [x]", app.Do("tap", "button: Finish"));
            app.Do("tap", "button: Submit");
            // Submit only queues the report on the report uploader, which commits it to the server on a thread of its
            // own; Write report opens the record's list once the server lists a report on it.
            var client = app.Manager<IvCloudClientManager>().Report;
            // Task.Run lets the predicate block on the async call without its continuations
            // needing the polling thread. The loop ends once the server lists any report on
            // rec-002.
            TerminalsTests.Until(app, () => Task.Run(() => client.NewGetReportsAsync("rec-002")).Result.Any());

            app.Do("tap", "Images/Menu.png");
            app.Do("tap", "button: Write report");
            var reports = app.WaitFor("=== ReportsPage ===");
            Assert.Contains("=== ReportsPage ===", reports);
            Assert.Contains("Ana Pop", reports);
            // Finishing the record here also leaves rec-002 finished, which AsDoctor's cleanup
            // undoes for later tests.
            app.Do("tap", "button: Finish"); // the record, so that its report opens in preview
            Listed(app); // the page closes once the server has finished the record
            Assert.True(app.Data.Records.Single(r => r.Id == "rec-002").Finished);

            // Under the Finish filter the record opens on its reports, and tapping the author's
            // name shows the submitted text and the patient's name.
            Filter(app, "Finish.png");
            app.Do("tap", "Dumi");
            app.WaitFor("Ana Pop"); // the record's reports, as the server lists them
            var preview = app.Do("tap", "Ana Pop");
            Assert.Contains("=== PreviewReportPage ===", preview);
            Assert.Contains("Hepatic steatosis.", preview);
            Assert.Contains("Dumitru Elena", preview);
            app.Do("back");
            app.Do("back");
            await Task.CompletedTask;
        });

        [Fact]
        public Task ReportEditorClosedWhileItLoadsLeavesNoErrorInTheApp() => AsDoctor(async app =>
        {
            var record = app.Manager<IExamRecordManager>().ExamRecords.First();
            // RunContinuationsAsynchronously keeps the await below from resuming inside the
            // editor's event handler.
            var finished = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
            var errors = new System.IO.StringWriter();
            var console = Console.Error;
            Console.SetError(errors); // the UI loop prints what a method run on it leaves unhandled (a phone's app stops)
            try
            {
                // The editor is built and closed in the same loop call, so nothing on the loop
                // runs between the two steps.
                app.Loop.Invoke(() =>
                {
                    var editor = new NewReportEditorPageViewModel(record);
                    editor.ReportInitFinished += (sender, e) => finished.TrySetResult(true);
                    editor.CloseCommand.Execute(null); // closed before its report data is in
                });
                // The wait throws after 30 s if the editor never finishes loading, which fails the
                // test rather than hanging it.
                await finished.Task.WaitAsync(TimeSpan.FromSeconds(30));
                // Settling lets anything the loop still had queued run while stderr is captured.
                app.Settle();
            }
            finally
            {
                // Restored in finally, so later tests print to the real stderr even if this one
                // fails.
                Console.SetError(console);
            }
            Assert.DoesNotContain("error in the app", errors.ToString());
        });

        [Fact]
        public Task ReportEditorStaysBusyWhileItLoadsThoughItsRemoteImagesAreIn() => AsDoctor(async app =>
        {
            var record = app.Manager<IExamRecordManager>().ExamRecords.First();
            // The image refresh is run on purpose while the report data is still loading, to show
            // that it does not clear IsBusy early.
            Assert.Null(app.Manager<IExamRecordManager>().SelectedExamRecord); // so the images' refresh ends at once
            var finished = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
            NewReportEditorPageViewModel editor = null;
            var busy = false;
            app.Loop.Invoke(() =>
            {
                editor = new NewReportEditorPageViewModel(record);
                editor.ReportInitFinished += (sender, e) => finished.TrySetResult(true);
                editor.ImagesSection.RemoteImages.RefreshCommand.Execute(null);
                busy = editor.IsBusy; // the report data is still on its way
            });
            // The editor is closed only after its load ends, so it does not close in the middle of
            // loading.
            await finished.Task.WaitAsync(TimeSpan.FromSeconds(30));
            app.Loop.Invoke(() => editor.CloseCommand.Execute(null));
            Assert.True(busy);
        });

        [Fact]
        public Task ConsultationReportEditorTakesANewRecordWhoseTemplateIsNotInItsList() => MobileApp.AsAccount("doctor", "doctor123", app =>
        {
            var templates = app.Manager<IReportTemplateManager>();
            var diagnosis = app.Manager<IRemoteDiagnosisManager>();
            var general = templates.DefaultReportTemplate;
            ConsultationRecord Record(string id) => new ConsultationRecord
            {
                Id = id, ExpertInfo = new DoctorInfo(), PrimaryHosptial = new OrganizationInfo(), CentralHospital = new OrganizationInfo()
            };
            // The editor is made for cons-1 while the original default template is still in force.
            var editor = new ConsultationReportEditorPageViewModel(Record("cons-1"));
            var other = new ReportTemplateDocument { Id = "other", Name = "Other" }; // made the default after the editor opened
            try
            {
                templates.DefaultReportTemplate = other;
                // Selecting another consultation makes the editor take that record's new report,
                // which picks up the current default template even though it is not in the
                // template list.
                diagnosis.SelectedConsultationRecord = Record("cons-2");
                Assert.Same(other, editor.SelectedReportTemplate);
                Assert.Same(other, editor.ReportInfo.Template);
            }
            finally
            {
                editor.Dispose();
                diagnosis.SelectedConsultationRecord = null;
                // The manager's state is shared, so the original default is restored for later
                // tests.
                templates.DefaultReportTemplate = general;
            }
        });

        [Fact]
        public Task ConsultationReportSavedKeepsItsTemplateThatIsNotInTheList() => MobileApp.AsAccount("doctor", "doctor123", app =>
        {
            var reports = app.Manager<IConsultationReportManager>();
            var record = new ConsultationRecord
            {
                Id = "cons-3", ExpertInfo = new DoctorInfo(), PrimaryHosptial = new OrganizationInfo(), CentralHospital = new OrganizationInfo()
            };
            var report = reports.GetConsultationDefaultReport(record);
            var other = new ReportTemplateDocument { Id = "other", Name = "Other" }; // a template the account's list lacks
            report.Template = other;
            // The report with the foreign template is handed to the editor directly, so Save must
            // keep it as it is rather than replace it with one from the list.
            var editor = new ConsultationReportEditorPageViewModel(record, report);
            try
            {
                app.Loop.Invoke(() => editor.SaveCommand.Execute(null));
                Assert.Same(other, editor.ReportInfo.Template);
            }
            finally
            {
                editor.Dispose();
                // Removes the saved local report so that cons-3 starts clean next time.
                reports.DeleteLocalReport(report);
            }
        });

        [Fact]
        public Task ConsultationReportSwitchedToAfterASaveIsCachedOnClose() => MobileApp.AsAccount("doctor", "doctor123", app =>
        {
            var reports = app.Manager<IConsultationReportManager>();
            var diagnosis = app.Manager<IRemoteDiagnosisManager>();
            ConsultationRecord Record(string id) => new ConsultationRecord
            {
                Id = id, ExpertInfo = new DoctorInfo(), PrimaryHosptial = new OrganizationInfo(), CentralHospital = new OrganizationInfo()
            };
            var editor = new ConsultationReportEditorPageViewModel(Record("cons-4"));
            // This is cons-4's report, the one that Save stores.
            var saved = editor.ReportInfo;
            try
            {
                app.Loop.Invoke(() => editor.SaveCommand.Execute(null));
                diagnosis.SelectedConsultationRecord = Record("cons-5"); // the next consultation's report, not saved
                // After the switch, ReportInfo is cons-5's new report. Its Id is what the cache
                // must give back after Close.
                var report = editor.ReportInfo.Id;
                app.Loop.Invoke(() => editor.CloseCommand.Execute(null));
                Assert.Equal(report, reports.GetConsultationDefaultReport(Record("cons-5")).Id);
            }
            finally
            {
                editor.Dispose();
                diagnosis.SelectedConsultationRecord = null;
                // Both the saved cons-4 report and the cons-5 cache are removed, because the
                // manager keeps them for the account.
                reports.DeleteLocalReport(saved);
                reports.CleanReportCache("cons-5");
            }
        });

        [Fact]
        public void ConsultationImageShowsOnlyTheSelectionOfTheFieldLastChosen()
        {
            var image = new Alsaren.vCloud.Common.Client.Plugins.Report.ViewModels.Section.ConsultationImageViewModel(
                new ConsultationRecordImage("img-1", new byte[0], "cons-1", "doctor"));
            // The two values stand for two image fields in one report.
            var first = new FileImageValue(string.Empty);
            var second = new FileImageValue(string.Empty);
            // The second call makes the image follow the second field only.
            image.SetImageElementValue(first);
            image.SetImageElementValue(second); // another image field chosen in the report
            first.Value = "img-1"; // the earlier field takes this image
            // Setting the first field's value to this image's id leaves it unselected, because the
            // image no longer follows that field.
            Assert.False(image.IsSelected);
            image.Dispose();
        }

        [Fact]
        public Task ADefaultTemplateGoneFromTheStorageGivesWayToOneStillThere() => MobileApp.AsAccount("doctor", "doctor123", app =>
        {
            var templates = app.Manager<IReportTemplateManager>();
            var general = templates.DefaultReportTemplate; // the account's template, first in the list
            // The account's template is the default and is listed first; "other" is added below as
            // a custom template.
            Assert.Same(general, templates.ReportTemplates.First());
            templates.SaveReportTemplate(new ReportTemplateDocument { Id = "other", Name = "Other", IsCustom = true });
            // Single() also checks that the Cloud folder holds exactly one file. Renaming it makes
            // the account's template disappear from storage.
            var file = System.IO.Directory.GetFiles(System.IO.Path.Combine(app.Manager<IPlatformManager>().AccountIdFolder, "ReportTemplates", "Cloud")).Single();
            System.IO.File.Move(file, file + ".away");
            try
            {
                templates.Refresh();
                // After Refresh the default falls to the custom template, the one still stored.
                Assert.Equal("other", templates.DefaultReportTemplate?.Id);
            }
            finally
            {
                // The file is moved back and the list refreshed before the default is reset,
                // because Single needs the template to be listed again.
                System.IO.File.Move(file + ".away", file);
                templates.Refresh();
                templates.DefaultReportTemplate = templates.ReportTemplates.Single(t => t.Id == general.Id);
                templates.DeleteReportTemplate(templates.ReportTemplates.Single(t => t.Id == "other"));
            }
        });

        [Fact]
        public Task RecordForwardedToNurseIsAChatMessageThatOpensTheRecord() => AsDoctor(async app =>
        {
            // The record's message goes to the server from the message manager's send queue; it opens the record once sent.
            var messages = app.Manager<IMessageManager>();
            // RunContinuationsAsynchronously keeps the test's continuation off the message
            // manager's thread, which raises the event.
            var sent = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
            EventHandler<MessageData> handler = (sender, e) => { if (e.Status == MessageStatus.SendSuccess) sent.TrySetResult(true); };
            messages.MessageSended += handler;
            Filter(app, "Todo.png");
            app.Do("tap", "Images/Menu.png");
            app.Do("tap", "button: Forward");
            // This ticks the first unchecked box in the contact list.
            app.Do("tap", "check box: [ ]"); // Maria Ionescu
            // Finish closes the forward page, so the share page's name no longer shows.
            Assert.DoesNotContain("ShareExamRecordToFriendsPage", app.Do("tap", "button: Finish"));
            // The handler is removed even when the 20 s wait times out, so it does not outlive the
            // test.
            try { await sent.Task.WaitAsync(TimeSpan.FromSeconds(20)); }
            finally { messages.MessageSended -= handler; }

            // The chat with her holds the record's message (what her phone gets); it opens the record.
            app.Do("tap", "Community");
            app.Do("tap", "button: Chats");
            app.WaitFor("Maria Ionescu");
            app.Do("tap", "Maria Ionescu");
            app.WaitFor("Medical record");
            var record = app.Do("tap", "Dumi");
            Assert.Contains("=== ShareExamRecordPage ===", record);
            Assert.Contains("button: Write report", record);
            app.Do("back");
            app.Do("back");
            await Task.CompletedTask;
        });

        [Fact]
        public Task AClosedSharedRecordPageNoLongerFollowsTheRecordBeingFinished() => AsDoctor(async app =>
        {
            Common.Client.Plugins.Community.ViewModels.ShareExamRecordPageViewModel page = null;
            // The page is built on the UI loop with rec-002's id and the Row text.
            app.Loop.Invoke(() => page = new Common.Client.Plugins.Community.ViewModels.ShareExamRecordPageViewModel(
                new ShareExamRecordMessageParameter("", "rec-002", "Dumitru", "Central Hospital", Row)));
            // The page loads the record's state on its own and stays busy until then. Write report
            // shows while the record is unfinished.
            TerminalsTests.Until(app, () => !page.IsBusy);
            Assert.True(page.WriteReportCommand.IsVisible);
            page.Dispose();
            // After Dispose the page stops listening, so this finish leaves Write report visible.
            app.Manager<IExamRecordManager>().FinishRecord("rec-002", true); // raises the finish, no server call
            Assert.True(page.WriteReportCommand.IsVisible);
            await Task.CompletedTask;
        });
    }
}
