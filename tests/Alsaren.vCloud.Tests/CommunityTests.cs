using System.Threading.Tasks;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Xunit;

namespace Alsaren.vCloud.Tests
{
    /// <summary>
    /// Issue 14: chat, contacts, friends, groups and calls, through the Mobile app's pages against the stand-in server.
    /// </summary>
    [Collection("Forms")]
    public class CommunityTests
    {
        /// <summary>Logs in on the login page as a person does; the main page shows, then its Community tab.</summary>
        static void LogIn(MobileApp app, string name, string password)
        {
            app.LogInOnScreen(name, password);
            Assert.Contains("button: Contacts", app.Do("tap", "Community")); // its header: picture and title
        }

        [Fact]
        public async Task ContactSearchFindsByNameAndShowsNoneWithoutMatch()
        {
            var app = MobileApp.Current;
            LogIn(app, "doctor", "doctor123");
            try
            {
                app.Do("tap", "button: Contacts");
                Assert.Contains("Maria Ionescu", app.Do("type", "search:", "Maria"));
                Assert.DoesNotContain("Maria Ionescu", app.Do("type", "search:", "zzz"));
                Assert.Contains("Maria Ionescu", app.Do("type", "search:", ""));
            }
            finally
            {
                await app.Manager<ILoginManager>().LogOffAsync();
            }
        }
    }
}
