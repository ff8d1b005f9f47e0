using System.Linq;
using System.Threading.Tasks;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Protocol.Infrastructures;
using Xunit;

namespace Alsaren.vCloud.Tests
{
    /// <summary>Issue 12: the texts and resources the screens load (the language file, the regions, the images).</summary>
    [Collection("Forms")]
    public class TextsTests
    {
        [Fact]
        public async Task MyInfoAndAddTerminalOpenWithTheirRegions()
        {
            var app = MobileApp.Current;
            app.Do("type 1 doctor");
            app.Do("type 2 doctor123");
            app.Do("tap", "Log in");
            try
            {
                for (var i = 0; i < 100 && !app.Settle().Contains("button: Me"); i++)
                    System.Threading.Thread.Sleep(100);
                app.Do("tap", "Me");
                var myInfo = app.Do("tap", "image: picture"); // the avatar
                Assert.Contains("=== MyInfoPage ===", myInfo);
                Assert.Contains("Ana Pop", myInfo);
                app.Do("back");

                app.Do("tap", "Ultrasound machines");
                app.Do("tap", "Add.png");
                Assert.Contains("=== AddNewTerminalPage ===", app.Do("tap", "Add terminal"));
                app.Do("back");
                app.Do("back");
            }
            finally
            {
                await app.Manager<ILoginManager>().LogOffAsync();
                app.Settle();
            }
        }
    }
}
