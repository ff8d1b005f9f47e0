/*
 * Drives the Mobile app's Training tab through text-screen commands while signed in, then checks
 * both the screen text and the data the server handlers keep: course student lists, raised hands,
 * browse records, orders and paid user ids. Most tests go through AsNurse, which logs in as the
 * nurse, opens the tab and waits for its first search before the test body runs. After the body,
 * the nurse is removed from every course except course-02, so one test's sign-ups do not show up
 * in the next. Because list loads, sign-ups, hang-ups and payment notices finish off the main
 * thread, each check first waits, using WaitFor on screen text or TerminalsTests.Until on data.
 * Two tests register their own request handlers to count or capture what the client sends.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Alsaren.vCloud.Push.Configuration;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Training;
using Alsaren.vCloud.Common.Client.Plugins.Training.ViewModels;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.Client.Training;
using Alsaren.vCloud.Stubs.Server.Handlers;
using Alsaren.vCloud.Protocol.Infrastructures.OrderForms;
using Octane.Xamarin.Forms.VideoPlayer;
using Stubs.Host;
using Octane.Xamarin.Forms.VideoPlayer.Constants;
using Xamarin.Forms;
using Xunit;

namespace Alsaren.vCloud.Tests
{
    /// <summary>
    /// The Training tab of the Mobile app against the stand-in server's courses (start-data.json, all taught
    /// by doctor), the nurse's sign-ups, and videos and orders (training-data.json).
    /// </summary>
    [Collection("Forms")]
    public class TrainingTests
    {
        /// <summary>
        /// Runs a test body signed in as the nurse with the Training tab open. The second delegate
        /// given to AsAccount takes her off the student and paid lists of every course except
        /// course-02.
        /// </summary>
        static Task AsNurse(Func<MobileApp, Task> job) => MobileApp.AsAccount("nurse", "nurse123", async app =>
        {
            // TextScreen.Status is static, so a value left by an earlier test is cleared before
            // this one taps anything.
            TextScreen.Status = null;
            app.Do("tap", "button: Training");
            app.WaitFor("Thyroid nodules live"); // her signed-up course: the page's first search has ended (a tab tapped during it searches nothing)
            await job(app);
        }, app =>
        {
            // course-02 is skipped because it is "Thyroid nodules live", her signed-up course in
            // the data, which the next test's opening WaitFor expects to find. Removing her from
            // it would make that wait fail.
            foreach (var course in app.Data.Courses.Where(c => c.Id != "course-02"))
            {
                course.StudentIds.Remove("acc-nurse");
                course.PaidUserIds.Remove("acc-nurse");
            }
        });

        [Fact]
        public Task NurseSignsUpForADoctorsCourseFindsItAmongHersAndCancels() => AsNurse(async app =>
        {
            var course = app.Data.Courses.Single(c => c.Id == "course-01");
            Assert.Contains("Thyroid nodules live", app.Settle()); // her course, on the first tap
            // The first list holds only her signed-up courses, so the doctor's course-01 is not on
            // it before she switches tabs.
            Assert.DoesNotContain(course.Name, app.Settle());
            app.Do("tap", "Courses not signed up");
            Assert.Contains(course.Name, app.WaitFor(course.Name)); // a tab's list comes from the server in the background

            app.Do("tap", course.Name);
            app.Do("tap", "button: Sign up");
            // The data check comes only after the wait, because the tap returns before the server
            // has recorded her.
            TerminalsTests.Until(app, () => course.StudentIds.Contains("acc-nurse")); // the sign-up is sent in the background
            Assert.Contains("acc-nurse", course.StudentIds);

            app.Do("tap", "Signed-up courses");
            app.WaitFor(course.Name); // the tab's list, from the server
            // Tapping the course in the signed-up list now offers Cancel sign-up, which shows the
            // phone also treats her as signed up.
            Assert.Contains("button: Cancel sign-up", app.Do("tap", course.Name));
            app.Do("tap", "button: Cancel sign-up");
            TerminalsTests.Until(app, () => !course.StudentIds.Contains("acc-nurse"));
            Assert.DoesNotContain("acc-nurse", course.StudentIds);
            await Task.CompletedTask;
        });

        [Fact]
        public Task CourseRowsShowTheirStateAsText() => AsNurse(async app =>
        {
            app.Do("tap", "Courses not signed up");
            var others = app.WaitFor("Basics of abdominal ultrasound"); // the tab's list, from the server
            // Each row's state text sits on the line just above its name, so this pattern ties
            // Started to the ICU course and the next one ties Not started to the abdominal course.
            Assert.Matches(@"\] Started\n\[\d+\] Lung ultrasound in the ICU", others);
            Assert.Matches(@"\] Not started\n\[\d+\] Basics of abdominal ultrasound", others);
            await Task.CompletedTask;
        });

        [Fact]
        public Task ACourseThatStartsMovesToTheStartedCourses() => AsNurse(async app =>
        {
            app.Do("tap", "Courses not signed up");
            app.WaitFor("Obstetric scans for the team"); // the tab's list, from the server: the latest start last
            // No tap follows: the row has to move on the pushed notification alone.
            CommunityHandlers.Push(app.Server, app.Data, "acc-nurse", () => new CourseStateChangedNotification { CourseId = "course-04", State = CourseState.Started }); // the teacher has started it
            // The ICU row's name is followed by three more of its lines. The next row must then
            // show Started above "Obstetric scans for the team", meaning that course now comes
            // right after the other started course.
            const string moved = @"Lung ultrasound in the ICU\n(?:.*\n){3}\[\d+\] Started\n\[\d+\] Obstetric scans for the team"; // the row after the ICU course's
            TerminalsTests.Until(app, () => System.Text.RegularExpressions.Regex.IsMatch(app.Settle(), moved));
            Assert.Matches(moved, app.Settle());
            await Task.CompletedTask;
        });

        [Fact]
        public Task TabHeaderIsSizedForTheBannerAndItsButtons() => AsNurse(async app =>
        {
            // Reaches the Training tab's view through MainPage's private _pageCreators field by
            // reflection. Renaming that field or changing its type breaks this test.
            var tabs = (System.Collections.Generic.Dictionary<PluginType, Mobile.View.Controls.Common.TabItemView>)typeof(Mobile.MainPage)
                .GetField("_pageCreators", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(app.App.MainPage);
            var list = tabs[PluginType.Training].FindByName<Syncfusion.ListView.XForms.SfListView>("TrainingList");
            // 1080 / 16 * 9 = 607.5 for the banner, plus 120, gives 727.5.
            Assert.Equal(1080 / 16.0 * 9 + 120, list.HeaderSize); // a 16:9 banner across the 1080-wide screen, and the buttons under it
            await Task.CompletedTask;
        });

        [Fact]
        public Task SignUpIsRefusedForAStartedCourseAndAWrongInvitationCode() => AsNurse(async app =>
        {
            app.Do("tap", "Courses not signed up");
            app.WaitFor("Lung ultrasound in the ICU");
            app.Do("tap", "Lung ultrasound in the ICU");
            app.Do("tap", "button: Sign up");
            Assert.Contains("(The course has already started.)", app.WaitFor("(The course has already started.)")); // the server's answer
            app.Do("back");

            app.Do("tap", "Obstetric scans for the team");
            app.Do("type", "entry: <", "1111");
            Assert.Contains("(Wrong credential code.)", app.Do("tap", "button: Sign up"));
            // Neither refusal may leave her on any course other than course-02.
            Assert.DoesNotContain(app.Data.Courses, c => c.StudentIds.Contains("acc-nurse") && c.Id != "course-02");
            app.Do("back");
            await Task.CompletedTask;
        });

        [Fact]
        public Task NurseEntersAStartedCoursesLiveClassAndRaisesAHand() => AsNurse(async app =>
        {
            var course = app.Data.Courses.Single(c => c.Id == "course-02");
            app.Do("tap", "Thyroid nodules live");
            app.Do("tap", "button: Enter course");
            Assert.Contains("=== CourseLivePage ===", app.WaitFor("=== CourseLivePage ===")); // once the server has given the course's state
            var page = TerminalsTests.Shown<StudentCourseLivePageViewModel>(app);
            // The ?. allows for BigLiveViewModel not existing yet while the page is still loading.
            TerminalsTests.Until(app, () => page.BigLiveViewModel?.LiveStatus == LiveStatus.Connected);
            Assert.Equal(LiveStatus.Connected, page.BigLiveViewModel.LiveStatus); // the player reached the course's stream
            TerminalsTests.Until(app, () => TrainingHandlers.Of(app.Data).Browses.Any(b => b.UserId == "acc-nurse" && b.ItemId == "course-02")); // sent once the course is joined
            Assert.Contains(TrainingHandlers.Of(app.Data).Browses, b => b.UserId == "acc-nurse" && b.ItemId == "course-02");

            Assert.Contains("button: Hang up", app.Do("tap", "button: Raise hand"));
            // This needs no wait, unlike the hang-up below: the tap's result already shows Hang
            // up, and by then the server has her raised hand.
            Assert.Contains("acc-nurse", course.RaisedHandIds); // the teacher's in the course's conversation
            app.Do("tap", "button: Hang up");
            TerminalsTests.Until(app, () => course.RaisedHandIds.Count == 0); // the hang-up is sent from a background task
            Assert.Empty(course.RaisedHandIds);
            app.Do("back");
            await Task.CompletedTask;
        });

        [Fact]
        public Task VideosListByCategoryAFreeOnePlaysAPaidOneOffersBuying() => AsNurse(async app =>
        {
            app.Do("tap", "Past videos");
            var all = app.WaitFor("Liver scanning step by step"); // the tab's list, from the server
            Assert.Contains("Liver scanning step by step", all);
            Assert.DoesNotContain("Department meeting", all); // private to doctor

            app.Do("tap", "button: Cardiac");
            // The full list's Liver video disappearing marks that the category's list has replaced
            // it.
            TerminalsTests.Until(app, () => !app.Settle().Contains("Liver scanning step by step")); // the category's list, from the server
            var cardiac = app.Settle();
            Assert.Contains("Parasternal long axis", cardiac);
            Assert.DoesNotContain("Liver scanning step by step", cardiac);

            Assert.Contains("=== VideoLivePage ===", app.Do("tap", "Parasternal long axis"));
            VideoPlayer player = null;
            // The player is read on the UI loop. The last modal page must be a ContentPage whose
            // Grid holds exactly one VideoPlayer, or Single throws.
            app.Loop.Invoke(() => player = ((Grid)((ContentPage)app.App.MainPage.Navigation.ModalStack.Last()).Content)
                .Children.OfType<VideoPlayer>().Single());
            // The source is the storage URL joined with the video's File path from the server
            // data.
            Assert.Equal(app.Storage.Url + "videos/video-03.mp4", player.Source);
            Assert.Equal(PlayerState.Playing, player.State);
            TerminalsTests.Until(app, () => TrainingHandlers.Of(app.Data).Browses.Any(b => b.UserId == "acc-nurse" && b.ItemId == "video-03")); // the page sends it from a background task
            Assert.Contains(TrainingHandlers.Of(app.Data).Browses, b => b.UserId == "acc-nurse" && b.ItemId == "video-03");
            app.Do("back");

            Assert.Contains("=== BuyVideoPage ===", app.Do("tap", "Fetal echocardiography"));
            app.Do("back");

            // Load more: a full page (20) of videos, then the next page.
            var videos = TrainingHandlers.Of(app.Data).Videos;
            // Twenty extra public abdomen videos, each created an hour after the previous one, so
            // Extra video 20 is the newest and 01 the oldest.
            videos.AddRange(Enumerable.Range(1, 20).Select(i => new VideoData
            {
                Id = "extra-" + i, CategoryId = "cat-abdomen", Title = $"Extra video {i:D2}", File = "videos/extra.mp4",
                CreateTime = new DateTime(2026, 10, 1).AddHours(i), Permissions = VideoPermissions.Public,
            }));
            // The extras are added to the handlers' shared video list, so the finally removes them
            // even if an assertion fails.
            try
            {
                app.Do("tap", "button: All videos");
                Assert.DoesNotContain("Extra video 01", app.WaitFor("Extra video 04")); // the oldest, on page 2; 04 ends page 1
                app.Do("tap", "button: Load more");
                Assert.Contains("Extra video 01", app.WaitFor("Extra video 01"));
            }
            finally
            {
                videos.RemoveAll(v => v.Id.StartsWith("extra-"));
            }
            await Task.CompletedTask;
        });

        [Fact]
        public Task BuyingAPaidCourseMakesAnOrderThatStaysUnpaidUntilThePaymentIsMade() => AsNurse(async app =>
        {
            var state = TrainingHandlers.Of(app.Data);
            app.Do("tap", "Courses not signed up");
            app.WaitFor("Carotid Doppler masterclass");
            app.Do("tap", "Carotid Doppler masterclass");
            app.Do("tap", "button: Buy now"); // the server makes the order, then the payment page opens
            Assert.Contains("button: OK (disabled)", app.WaitFor("button: OK (disabled)")); // until the agreement is ticked
            // Exactly one unpaid order for course-03 must exist; Single throws on none or on
            // several.
            var order = state.Orders.Values.Single(o => o.CommodityId == "course-03" && o.State == PaymentState.Unpaid);
            Assert.Equal(49, order.Amount);

            // The agreement opens in its web view, on the page the server put in its storage.
            app.Do("tap", "link: Payment service agreement");
            // Takes the first run of non-space characters after "web page: " as the address.
            var address = System.Text.RegularExpressions.Regex.Match(app.WaitFor("web page: "), @"web page: (\S+)").Groups[1].Value;
            Assert.Equal(app.Storage.Url + "agreements/Course-English.html", address);
            // A real HTTP GET, so the storage server has to serve the agreement page at that
            // address.
            using var web = new System.Net.Http.HttpClient();
            using var answer = await web.GetAsync(address);
            Assert.Equal(System.Net.HttpStatusCode.OK, answer.StatusCode);
            Assert.Contains("<h1>Payment service agreement</h1>", await answer.Content.ReadAsStringAsync());
            app.Do("back");

            app.Do("tap", "check box: [ ]");
            Assert.Contains("Refresh payment result", app.Do("tap", "button: OK")); // the web view ended on the payment app's link
            app.Do("tap", "Refresh payment result");
            Assert.Contains("(The order has not been paid.)", app.WaitFor("(The order has not been paid.)")); // the server's answer
            Assert.Equal(PaymentState.Unpaid, order.State);

            // Nothing is tapped after this: the payment result has to reach the phone from the
            // server for the popup to close.
            state.Pay(app.Data, order.Id); // what the payment provider reports once paid: the server tells the phone
            Assert.DoesNotContain("TrainingPayPopupPage", app.WaitFor("(Payment succeeded.)"));
        });

        [Fact]
        public Task PayingForOneVideoLeavesTheOtherVideosToBuy() => AsNurse(async app =>
        {
            var state = TrainingHandlers.Of(app.Data);
            // Both view models are built here rather than taken from a page, so bought can only
            // become paid through the server's notice, matched by its VideoId. The other video,
            // video-05, has to stay unpaid.
            var bought = new Alsaren.vCloud.Common.Client.Plugins.Teaching.ViewModels.ShowVideoInfo { VideoId = "video-02", Price = 19 };
            var other = new Alsaren.vCloud.Common.Client.Plugins.Teaching.ViewModels.ShowVideoInfo { VideoId = "video-05", Price = 25 };
            try
            {
                await Task.Run(() => app.Manager<ITrainingManager>().CreateOrderForm(Commodity.Video, "video-02", "Fetal echocardiography"));
                state.Pay(app.Data, state.Orders.Values.Single(o => o.CommodityId == "video-02" && o.State == PaymentState.Unpaid).Id);
                TerminalsTests.Until(app, () => bought.IsPaid); // the server tells the phone
                Assert.Equal("EnterCourse", bought.EnterCourseCommand.Description);
                Assert.False(other.IsPaid);
                Assert.Equal("BuyNow", other.EnterCourseCommand.Description);
            }
            finally
            {
                // Removes the nurse from video-02's paid users in the shared data, so later tests
                // find it unbought.
                state.Videos.Single(v => v.Id == "video-02").PaidUserIds.Remove("acc-nurse");
            }
        });

        [Fact]
        public Task TeachersMemberPollEndsBusyAndARefreshDuringItDoesNotHang() => MobileApp.AsAccount("doctor", "doctor123", async app =>
        {
            var course = app.Data.Courses.Single(c => c.Id == "course-02");
            // The teacher comes first, then the students. Each one's role in the answer follows
            // from whether the id equals TeacherId.
            var ids = new[] { course.TeacherId }.Concat(course.StudentIds).ToList();
            var asked = 0;
            // Replaces the members handler to count requests. Interlocked is used because the
            // count is raised by the handler and read from other threads.
            app.Server.Handlers.Register<FindCourseMembersRequest>((request, leaf) =>
            {
                System.Threading.Interlocked.Increment(ref asked);
                return new FindCourseMembersResult
                {
                    CourseMembers = ids.Select(id => new CourseMemberMessage
                    {
                        UserId = id, Name = app.Data.FindById(id).Name, SmallAvatar = new byte[] { 1 },
                        CourseRole = id == course.TeacherId ? CourseRole.Teacher : CourseRole.Student,
                    }).ToList(),
                    TotalCount = ids.Count,
                };
            });
            // Builds a fresh chat view model for course-02 each time; each one is disposed at the
            // end of its using block.
            CourseManagerChatViewModel Chat() => new CourseManagerChatViewModel(
                new LocalChatTable { Id = "chat-course-02" },
                new LocalCourse { Id = course.Id, ChatTableId = "chat-course-02" }, null);

            using (var chat = Chat())
            {
                chat.StartToGetMembersFromServer(); // its first pass at once
                TerminalsTests.Until(app, () => chat.MemberCount == ids.Count);
                Assert.Equal(ids.Count, chat.Members.Count);
                Assert.False(chat.IsBusy); // the pass has ended
            }

            using (var chat = Chat())
            {
                // Resets the count so the loop below waits for this block's two requests only.
                asked = 0;
                // Blocks the UI loop after calling refresh and poll, for up to 50 × 100 ms until
                // two requests are counted, then 500 ms more. Both answers therefore arrive while
                // the main thread is busy.
                app.Loop.Post(() => // a refresh and a poll pass, both answered while the main thread is still busy
                {
                    chat.RefreshMembers();
                    chat.StartToGetMembersFromServer();
                    for (var i = 0; i < 50 && asked < 2; i++)
                        System.Threading.Thread.Sleep(100);
                    System.Threading.Thread.Sleep(500);
                });
                // The empty Invoke finishes only after the posted block ends. If the loop stays
                // stuck, WaitAsync fails the test after 8 s instead of letting it hang.
                await Task.Run(() => app.Loop.Invoke(() => { })).WaitAsync(TimeSpan.FromSeconds(8)); // the main thread is free again
                TerminalsTests.Until(app, () => chat.MemberCount == ids.Count && !chat.IsBusy);
                Assert.Equal(ids.Count, chat.Members.Count);
            }
        });

        [Fact]
        public Task TerminalImagesAskedForAsSubmittedAskTheServerForSubmittedOnes() => MobileApp.AsAccount("nurse", "nurse123", async app =>
        {
            bool? asked = null;
            // Records the IsSubmitted flag the client sent, and returns null as the answer.
            app.Server.Handlers.Register<Protocol.Messages.Client.Teaching.FindTeachingTerminalDatasRequest>((request, leaf) => { asked = request.IsSubmitted; return null; });
            await app.Manager<IvCloudClientManager>().Teaching.GetTerminalImageDatas(true, 0, 10, null);
            Assert.True(asked);
        });
    }
}
