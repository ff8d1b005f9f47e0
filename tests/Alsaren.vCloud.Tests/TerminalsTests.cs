/*
 * UI tests of the mobile client's terminal pages, run against stub servers. Each test signs in
 * through MobileApp.AsAccount and often passes a cleanup that restores the shared stub data. It
 * drives the screen with Do, Settle, WaitFor and view-model commands run on app.Loop, then checks
 * app.Data and the stub handlers' dictionaries. The static hint field records every hint the phone
 * shows, for tests that assert on messages. The "Forms" collection makes xUnit run these tests one
 * after another with the other tests in that collection.
 */
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales.Enum;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales.Task;
using Alsaren.vCloud.Common.Client.Plugins.Account.ViewModels.AssignTerminal;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Stubs.Server.Handlers;
using Alsaren.vCloud.Stubs.Server.Portal;
using Alsaren.IUS.Common.Utilities;
using Stubs.Host.Mobile;
using Xunit;

namespace Alsaren.vCloud.Tests
{
    /// <summary>
    /// The account's ultrasound terminals (Me > Ultrasound machines), their live video, assigning one by its
    /// code, after-sales and scanning codes, on the Mobile app as the host starts it.
    /// </summary>
    [Collection("Forms")]
    public class TerminalsTests
    {
        /// <summary>The last hint the phone showed.</summary>
        static string hint;

        /// <summary>
        /// The static constructor subscribes once per run, and hint is never cleared, so it keeps
        /// the last message from any earlier test.
        /// </summary>
        static TerminalsTests() => HintMessageIndicator.Shown += message => hint = message;

        /// <summary>Waits (at most 10 s) until <paramref name="done"/> holds, then for the screen to settle.</summary>
        internal static void Until(MobileApp app, System.Func<bool> done)
        {
            // Tries at most 100 times 100 ms, about 10 s, and does not fail on timeout, so callers
            // assert the condition again afterwards.
            for (var i = 0; i < 100 && !done(); i++)
                System.Threading.Thread.Sleep(100);
            app.Settle();
        }

        /// <summary>The view model of the page on top.</summary>
        internal static T Shown<T>(MobileApp app)
        {
            object shown = null;
            // Reads the top modal page on the UI loop; an empty stack gives null, and IsType then
            // fails.
            app.Loop.Invoke(() => shown = app.App.MainPage.Navigation.ModalStack.LastOrDefault()?.BindingContext);
            return Assert.IsType<T>(shown);
        }

        /// <summary>Holds a QR picture of <paramref name="text"/> before the phone's camera (the scanner on the page).</summary>
        static string Scan(MobileApp app, string text)
        {
            // Each scan overwrites the same picture file in the app's folder.
            var file = Path.Combine(app.Folder, "code.png");
            File.WriteAllBytes(file, PortalServer.QrPicture(text));
            app.Settle();
            // Feeds the picture to the camera on the UI loop, and the settled screen text is
            // returned.
            app.Loop.Invoke(() => MobileStart.Camera(file));
            return app.Settle();
        }

        /// <summary>Puts back the terminal data the assign tests change.</summary>
        static void PutBackTerminals(MobileApp app)
        {
            // Restores the doctor to term-01 only and resets the fields of term-02 that the assign
            // tests change, since every test shares app.Data.
            app.Data.FindByName("doctor").TerminalIds.RemoveAll(id => id != "term-01");
            var room2 = app.Data.Terminals.First(t => t.Id == "term-02");
            room2.Description = "Ultrasound room 2";
            room2.FileToken = null;
            room2.IsRecommendedPoster = false;
        }

        [Fact]
        public Task MyTerminalsShowTheCodeOnTheRowAndTheInfoPage() => MobileApp.AsAccount("doctor", "doctor123", app =>
        {
            app.Do("tap", "Me");
            var list = app.Do("tap", "Ultrasound machines");
            Assert.Contains("T0001", list);
            Assert.Contains("LiveState", list); // online: the live mark, not the offline cover
            Assert.Contains("T0001", app.Do("tap", "Ultrasound room 1")); // its info page shows the code
            app.Do("back");
        });
    
        [Fact]
        public Task ATypedCodeAssignsItsTerminalWhoseInfoChangesAndTheRowRemovesIt() => MobileApp.AsAccount("doctor", "doctor123", app =>
        {
            app.Do("tap", "Me");
            app.Do("tap", "Ultrasound machines");
            var terminals = Shown<MyTerminalPageViewModel>(app);
            // Runs the command directly on the UI loop instead of tapping the button.
            app.Loop.Invoke(() => terminals.AddCommand.Execute(null));
            app.Settle();
            var add = Shown<AddNewTerminalViewModel>(app);

            // T0099 is a code with no terminal in the stub data.
            add.TerminalUniqueId = "T0099";
            app.Loop.Invoke(() => add.SubmitCommand.Execute(null));
            Until(app, () => add.TerminalUniquedIdNotExist);
            Assert.True(add.TerminalUniquedIdNotExist); // the page says the code is unknown
            // The unknown code must leave the doctor's terminal list as it was.
            Assert.Equal(new[] { "term-01" }, app.Data.FindByName("doctor").TerminalIds);

            add.TerminalUniqueId = "T0002";
            app.Loop.Invoke(() => add.SubmitCommand.Execute(null));
            app.WaitFor("=== TerminalSettingPage ===");
            Assert.Contains("term-02", app.Data.FindByName("doctor").TerminalIds);
            var settings = Shown<TerminalSettingPageViewModel>(app); // the first to take it names it
            settings.NewTerminalName = "Doppler room";
            app.Loop.Invoke(() => settings.SubmitCommand.Execute(null));
            Assert.Contains("Doppler room", app.WaitFor("Doppler room"));
            Until(app, () => app.Data.Terminals.First(t => t.Id == "term-02").Description == "Doppler room"); // Submit sends the name in the background; the entry shows it at once
            Assert.Equal("Doppler room", app.Data.Terminals.First(t => t.Id == "term-02").Description);

            // Takes the row from the view model by its code so its remove command can run.
            var row = terminals.Terminals.First(t => t.TerminalUniqueCode == "T0002");
            app.Loop.Invoke(() => row.RemoverUserTerminalCommand.Execute(null)); // the row's swipe button
            Until(app, () => terminals.Terminals.All(t => t.TerminalId != "term-02"));
            Assert.DoesNotContain("T0002", app.Settle());
            Assert.DoesNotContain("term-02", app.Data.FindByName("doctor").TerminalIds);
        }, PutBackTerminals);

        [Fact]
        public Task AScannedTerminalCodeAssignsItUnlessItIsMineAlready() => MobileApp.AsAccount("doctor", "doctor123", app =>
        {
            app.Do("tap", "Me");
            app.Do("tap", "Ultrasound machines");
            app.Do("tap", "Add.png");
            app.Do("tap 11"); // the menu's scan item
            Scan(app, "VCloudTerminal://T0001");
            // Scan has already settled, so the hint is checked without waiting.
            Assert.Equal(TranslateHelper.Translate("ExistInTerminalList"), hint);

            app.Do("tap", "Add.png");
            app.Do("tap 11");
            Scan(app, "VCloudTerminal://T0002");
            Assert.Contains("=== TerminalSettingPage ===", app.WaitFor("=== TerminalSettingPage ==="));
            Assert.Contains("term-02", app.Data.FindByName("doctor").TerminalIds);
            Assert.Contains("T0002", app.Do("back"));
        }, PutBackTerminals);
    
        [Fact]
        public Task AnAfterSalesAccountListsItsTerminalsAndManagesOneRemotely() => MobileApp.AsAccount("service", "service123", app =>
        {
            app.Do("tap", "Me");
            app.Do("tap", "Settings");
            app.Do("tap", "After-sales");
            // Waits for the remark text, which appears only after the server answers.
            var list = app.WaitFor("Installed 2025-03"); // the page asks the server for its terminals once it shows
            Assert.Contains("T0001", list);
            Assert.Contains("T0002", list);
            Assert.Contains("Installed 2025-03", list); // the terminal's remark

            // The switch shows "off" while term-01 is disconnected, and tapping it connects.
            // Connected maps a terminal id to the connected account id.
            app.Do("tap", "switch: off"); // connect to term-01
            Assert.Contains("RemoteControl.png", app.WaitFor("RemoteControl.png"));
            Assert.Equal("acc-service", AfterSalesHandlers.Connected["term-01"]);

            app.Do("tap", "switch: on"); // disconnect
            Until(app, () => !AfterSalesHandlers.Connected.ContainsKey("term-01"));
            Assert.False(AfterSalesHandlers.Connected.ContainsKey("term-01"));
        }, app => AfterSalesHandlers.Connected.Clear());

        /// <summary>A patch push taken up again after a reconnect waits its whole no-response time (6 s here) before it
        /// gives the terminal up.</summary>
        [Fact]
        public Task AReconnectedPatchPushWaitsItsWholeNoResponseTime() => MobileApp.AsAccount("service", "service123", async app =>
        {
            // The handler records the elapsed time at the first disconnect, and TrySetResult
            // ignores any later ones. RunContinuationsAsynchronously keeps the awaiting code from
            // running on the thread that raises the event.
            var remote = app.Manager<IRemoteManagementManager>();
            var clock = System.Diagnostics.Stopwatch.StartNew();
            var given = new TaskCompletionSource<System.TimeSpan>(TaskCreationOptions.RunContinuationsAsynchronously);
            System.EventHandler<DisconnectArgs> handler = (sender, e) => given.TrySetResult(clock.Elapsed);
            remote.TerminalDisconnect += handler;
            try
            {
                var patch = new PatchInfo("patch-1", "Patch 1", "1.0.0", "2.0.0", string.Empty, System.DateTime.Now, 1, "token-1", false);
                // The final 6 is the no-response time in seconds.
                var push = new PushPatchTask(new TerminalDetail("term-01", "US-Room-1", "Ultrasound room 1", default, string.Empty, "1.9.0", "V5", string.Empty, false, null), patch, 6);
                Assert.Equal(RmTerminalStatus.Success, await push.TaskReconnect());
                // Fails with a timeout if no disconnect comes within 15 s. The 5.5 s bound leaves
                // half a second of slack below the 6 s wait, measured from before the push was
                // built.
                Assert.True(await given.Task.WaitAsync(System.TimeSpan.FromSeconds(15)) >= System.TimeSpan.FromSeconds(5.5));
            }
            finally
            {
                // Unsubscribes so the handler does not outlive this test on the shared manager.
                remote.TerminalDisconnect -= handler;
            }
        }, app => AfterSalesHandlers.Connected.Clear());

        /// <summary>In the inspection build the terminal search filters the list too (a keyword of up to 30
        /// characters).</summary>
        [Fact]
        public Task TheInspectionBuildsTerminalSearchFilters() => MobileApp.AsAccount("doctor", "doctor123", app =>
        {
            var config = app.Manager<IClientConfigurationManager>();
            // Flips a private flag by reflection, and the finally block restores it so that later
            // tests see the normal build.
            var inspection = config.GetType().GetField("_isInspectionVersion", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            inspection.SetValue(config, true);
            try
            {
                app.Do("tap", "Me");
                app.Do("tap", "Ultrasound machines");
                // "zzz" matches nothing, so the list must drop T0001; "room 1" matches its
                // description.
                Assert.DoesNotContain("T0001", app.Do("type", "search:", "zzz"));
                Assert.Contains("T0001", app.Do("type", "search:", "room 1"));
                app.Do("back");
            }
            finally
            {
                inspection.SetValue(config, false);
            }
        });

        [Fact]
        public void ATerminalRemarkWithoutAnOtherRemarkShowsAndMatchesItsOtherFields()
        {
            // A terminal sent without an other remark leaves that field null.
            var remark = new TerminalRemark { Country = "Romania", Province = "Cluj", AgentName = "MedServ Cluj", HospitalName = "Central Hospital" };
            // The four set parts are joined with '-', and the null other remark adds nothing, not
            // even a trailing separator. "central" matches "Central Hospital" despite the case.
            Assert.Equal("Romania-Cluj-MedServ Cluj-Central Hospital", remark.DisplayName);
            Assert.True(remark.Contains("central"));
        }

        [Fact]
        public void ARemoteControlKeysValuesEndingInASemicolonGiveEachOfItsActions()
        {
            // The trailing semicolon leaves an empty last segment, and the expected two keys show
            // that it is dropped; "-1" is parsed to -1.
            var key = new ApiInfo { ValuesMapString = "Increase:1;Decrease:-1;" };
            key.ChangeValuesMapStringToValuesMap();
            Assert.Equal(new[] { "Increase", "Decrease" }, key.ValuesMap.Keys);
            Assert.Equal(-1, key.ValuesMap["Decrease"]);
        }
    
        [Fact]
        public Task TheMainPagesScanOpensAFriendApprovesADesktopJoinsAClassAndHintsAtOtherCodes() => MobileApp.AsAccount("doctor", "doctor123", app =>
        {
            // Every scan starts from the Community tab's menu, so each one begins from the same
            // place.
            string ScanFromMenu(string text)
            {
                app.Do("tap", "Community");
                app.Do("tap", "ChatAdd.png");
                app.Do("tap", "Scan QR code");
                return Scan(app, text);
            }

            // The account id goes in as an encrypted item and the name as a plain one, and
            // SerializeToString gives the scanned text.
            var nurse = new QrCodeParameter(); // her "My QR code"
            nurse.AddEncryptItem("AccountId", "acc-nurse");
            nurse.AddItem("AccountName", "nurse");
            ScanFromMenu(nurse.SerializeToString());
            Assert.Contains("Maria Ionescu", app.WaitFor("=== ContactProfilePage ==="));
            app.Do("back");

            // A desktop login code is "TAG_QRLogin|" plus the desktop id. Tapping Yes approves it,
            // and DesktopLogins maps that id to the approving account.
            ScanFromMenu("TAG_QRLogin|desk-7");
            app.Do("tap", "button: Yes");
            Until(app, () => QrCodeHandlers.DesktopLogins.ContainsKey("desk-7"));
            Assert.Equal("acc-doctor", QrCodeHandlers.DesktopLogins["desk-7"]);

            ScanFromMenu("VCloudTeaching://T0001&UT&room5");
            // The teaching check finishes in the background, so the test waits for the hint
            // itself. A known terminal (T0001) gives the success key, and an unknown one (X9)
            // gives the "Unknow" key, spelled as in the code.
            Until(app, () => hint == TranslateHelper.Translate("ScanTeachingQrcodeSuccess"));
            Assert.Equal(TranslateHelper.Translate("ScanTeachingQrcodeSuccess"), hint);
            ScanFromMenu("VCloudTeaching://X9&UT&room5"); // no such teaching terminal
            Until(app, () => hint == TranslateHelper.Translate("Unknow"));
            Assert.Equal(TranslateHelper.Translate("Unknow"), hint);

            ScanFromMenu("hello world");
            // Plain text gives the invalid-code hint with no wait after the scan.
            Assert.Equal(TranslateHelper.Translate("InvalidQRCode"), hint);
        }, app => QrCodeHandlers.DesktopLogins.Clear());
    
        [Fact]
        public Task AnUnknownScannedCodeOpensTheFormThatCreatesATerminalInANewOrganization() => MobileApp.AsAccount("doctor", "doctor123", app =>
        {
            app.Do("tap", "Me");
            app.Do("tap", "Ultrasound machines");
            app.Do("tap", "Add.png");
            app.Do("tap 11"); // the menu's scan item
            Scan(app, "VCloudTerminal://T0099");
            app.WaitFor("=== AddNewTerminalPage ===");
            // Each line addresses a screen element by number. Fields 8 and 9 both get the same
            // password, and "tap 10" submits the form.
            foreach (var line in new[] { "type 6 US-Room-9", "type 7 V5", "type 8 room9pass", "type 9 room9pass", "type 11 Room 9", "tap 10" })
                app.Do(line);
            app.WaitFor("=== SelectOrganizationPage ===");
            app.Do("tap", "MoreFeature.png"); // a new organization
            app.Do("type 6 Hill Clinic");
            app.Do("type 7 Hill Clinic, Imaging");
            app.Do("tap 8"); // Confirm
            app.Do("tap 3"); // Submit
            app.WaitFor("=== MyTerminalPage ==="); // the form, which shows the organization too, has closed
            Assert.Contains("Hill Clinic, Imaging", app.WaitFor("Hill Clinic, Imaging"));
            // Single requires exactly one new terminal with that name; its UniqueId is the code
            // the server assigned.
            var terminal = app.Data.Terminals.Single(t => t.Name == "US-Room-9");
            Assert.Contains(terminal.Id, app.Data.FindByName("doctor").TerminalIds);
            Assert.Equal("Hill Clinic", app.Data.Organizations.Single(o => o.Id == terminal.OrganizationId).Name);
            Assert.Contains(terminal.UniqueId, app.WaitFor(terminal.UniqueId)); // the code the server gave it, on its row
            Assert.Contains(terminal.UniqueId, app.Do("tap", "Room 9")); // and on its info page
            app.Do("back");
        }, app =>
        {
            // Also removes the created terminal and organization so that later tests see the
            // original data.
            PutBackTerminals(app);
            app.Data.Terminals.RemoveAll(t => t.Name == "US-Room-9");
            app.Data.Organizations.RemoveAll(o => o.Name == "Hill Clinic");
        });
    }
}
