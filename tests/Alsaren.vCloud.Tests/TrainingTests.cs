using System;
using System.Linq;
using System.Threading.Tasks;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Stubs.Server.Handlers;
using Stubs.Host;
using Xunit;

namespace Alsaren.vCloud.Tests
{
    /// <summary>
    /// Issue 17: the Training tab of the Mobile app against the stand-in server's courses (start-data.json, all taught
    /// by doctor), the nurse's sign-ups, and videos and orders (training-data.json).
    /// </summary>
    [Collection("Forms")]
    public class TrainingTests
    {
        static async Task AsNurse(Func<MobileApp, Task> job)
        {
            var app = MobileApp.Current;
            app.LogInOnScreen("nurse", "nurse123");
            try
            {
                TextScreen.Status = null;
                app.Do("tap", "button: Training");
                await job(app);
            }
            finally
            {
                foreach (var course in app.Data.Courses.Where(c => c.Id != "course-02"))
                    course.StudentIds.Remove("acc-nurse");
                await app.Manager<ILoginManager>().LogOffAsync();
                app.Settle();
            }
        }

        [Fact]
        public Task NurseSignsUpForADoctorsCourseFindsItAmongHersAndCancels() => AsNurse(async app =>
        {
            var course = app.Data.Courses.Single(c => c.Id == "course-01");
            Assert.Contains("Thyroid nodules live", app.Settle()); // her course, on the first tap
            Assert.DoesNotContain(course.Name, app.Settle());
            Assert.Contains(course.Name, app.Do("tap", "Courses not signed up"));

            app.Do("tap", course.Name);
            app.Do("tap", "button: Sign up");
            Assert.Contains("acc-nurse", course.StudentIds);

            app.Do("tap", "Signed-up courses");
            Assert.Contains("button: Cancel sign-up", app.Do("tap", course.Name));
            app.Do("tap", "button: Cancel sign-up");
            Assert.DoesNotContain("acc-nurse", course.StudentIds);
            await Task.CompletedTask;
        });

        [Fact]
        public Task SignUpIsRefusedForAStartedCourseAndAWrongInvitationCode() => AsNurse(async app =>
        {
            app.Do("tap", "Courses not signed up");
            app.Do("tap", "Lung ultrasound in the ICU");
            Assert.Contains("(The course has already started.)", app.Do("tap", "button: Sign up"));
            app.Do("back");

            app.Do("tap", "Obstetric scans for the team");
            app.Do("type", "entry: <", "1111");
            Assert.Contains("(Wrong credential code.)", app.Do("tap", "button: Sign up"));
            Assert.Empty(app.Data.Courses.Where(c => c.StudentIds.Contains("acc-nurse") && c.Id != "course-02"));
            app.Do("back");
            await Task.CompletedTask;
        });

        [Fact]
        public Task NurseEntersAStartedCoursesLiveClass() => AsNurse(async app =>
        {
            var studentLive = app.Manager<ITrainingManager>().StudentLive;
            app.Do("tap", "Thyroid nodules live");
            Assert.Contains("=== CourseLivePage ===", app.Do("tap", "button: Enter course"));
            for (var i = 0; i < 100 && studentLive.CurrentCourse == null; i++)
                await Task.Delay(50);

            Assert.Equal("course-02", studentLive.CurrentCourse.Id);
            Assert.Equal("rtmp://live.vcloud.example/live/chan-02", studentLive.Screen.LiveUrl);
            Assert.True(studentLive.Screen.IsLive); // the player stand-in plays the screen channel
            Assert.Contains(TrainingHandlers.Of(app.Data).Browses, b => b.UserId == "acc-nurse" && b.ItemId == "course-02");
            app.Do("back");
        });
    }
}
