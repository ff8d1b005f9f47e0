using System;
using System.Linq;
using System.Threading.Tasks;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Plugins.Training.ViewModels;
using Alsaren.vCloud.Stubs.Server.Handlers;
using Xunit;

namespace Alsaren.vCloud.Tests
{
    /// <summary>The checks of the newer client code that name the phone (LoginSource Mobile and Phone, the phone's
    /// MobileDevice as Android is) run on the phone.</summary>
    [Collection("Forms")]
    public class PhonesTests
    {
        /// <summary>On the phone the training manager asks for 10 courses a page: a list of more shows the first 10
        /// (in the server's order) and Load more the rest.</summary>
        [Fact]
        public Task CourseListsComeTenAPageAndLoadMoreListsTheRest()
        {
            var courses = MobileApp.Current.Data.Courses;
            courses.AddRange(Enumerable.Range(1, 12).Select(i => new CourseData
            {
                Id = "extra-course-" + i, Name = $"Extra course {i:D2}", StartTime = new DateTime(2027, 4, i, 10, 0, 0, DateTimeKind.Utc),
                Duration = 60, TeacherId = "acc-doctor",
            }));
            return MobileApp.AsAccount("nurse", "nurse123", app =>
            {
                app.Do("tap", "button: Training");
                // Each look-up (the tab's first, a course tab's, Load more) runs in the background under IsBusy; a
                // course tab tapped while busy is not switched to.
                var training = (TrainingPageViewModel)ClientPluginContainer.AvailablePlugins.First(p => p.Type == PluginType.Training).ViewModel;
                TerminalsTests.Until(app, () => !training.IsBusy);
                app.Do("tap", "Courses not signed up");
                TerminalsTests.Until(app, () => !training.IsBusy);
                var first = app.Settle(); // her 4 others, then Extra course 01 to 06
                Assert.Contains("Extra course 06", first);
                Assert.DoesNotContain("Extra course 07", first);
                app.Do("tap", "button: Load more");
                TerminalsTests.Until(app, () => !training.IsBusy);
                Assert.Contains("Extra course 12", app.Settle());
            }, app => courses.RemoveAll(c => c.Id.StartsWith("extra-course-")));
        }
    }
}
