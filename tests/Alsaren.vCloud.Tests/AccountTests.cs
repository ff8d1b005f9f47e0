/*
 * Drives the shared MobileApp through account tasks end to end. Each test taps and types on the
 * text form of the app's pages, waits for the server's answer to reach the screen, and checks both
 * the screen and the server's records in app.Data. Tests that change account data reset it, either
 * in a finally block or in the second delegate passed to MobileApp.AsAccount, because every test
 * in the Forms collection reuses the same app and data. SentCode and WaitFor poll for results that
 * arrive later on other threads. The last test builds a UserModel directly and never touches the
 * app.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Network.Leaf;
using Alsaren.IUS.Common.Network.Tcp;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.Client.Login;
using Alsaren.vCloud.Protocol.Messages.Login;
using Stubs.Host;
using Xunit;

namespace Alsaren.vCloud.Tests
{
    /// <summary>
    /// The account's jobs through the Mobile app's login page, Me tab and managers against the stand-in
    /// server: register, recover a password, the Me page's name, my info, change password, duplicate log-in.
    /// </summary>
    [Collection("Forms")]
    public class AccountTests
    {
        /// <summary>
        /// Looks up a key's localized text, so the tests find buttons and messages by the same
        /// strings the app displays.
        /// </summary>
        static string T(string key) => TranslateHelper.Translate(key);

        /// <summary>Waits for the code the server "sent" to <paramref name="contact"/>.</summary>
        static string SentCode(MobileApp app, string purpose, string contact)
        {
            string code = null;
            // Polls app.Data.VerifyCodes under a key such as "register:" plus the contact, up to
            // 100 times at 100 ms, so about ten seconds; it returns null if no code was stored by
            // then.
            for (var i = 0; i < 100 && !app.Data.VerifyCodes.TryGetValue(purpose + ":" + contact, out code); i++)
                Thread.Sleep(100);
            return code;
        }

        /// <summary>The settled screen once it shows <paramref name="text"/> (the server's answer may come later).</summary>
        static string WaitFor(MobileApp app, string text)
        {
            // Each pass settles the app and reads the screen again, up to 100 times at 100 ms; the
            // last screen is returned even without the text, so the callers' Assert.Contains is
            // what reports a timeout.
            var screen = app.Settle();
            for (var i = 0; i < 100 && !screen.Contains(text); i++)
            {
                Thread.Sleep(100);
                screen = app.Settle();
            }
            return screen;
        }

        [Fact]
        public async Task RegisterByEmailWithTheSentCodeThenLogIn()
        {
            var app = MobileApp.Current;
            try
            {
                // The whole form is filled before Register so that the only fault left is the
                // typed verify code, which the test expects the server to refuse.
                app.Do("tap", T("RegisterImmediately"));
                Assert.Contains("=== RegisterPage ===", WaitFor(app, "=== RegisterPage ==="));
                app.Do("type", "<" + T("InputEmailAddress") + ">", "new.user@example.org");
                app.Do("tap", T("GetVerifyCode"));
                // The real code is fetched here but typed only after the first refusal, so one run
                // covers both the rejected and the accepted code.
                var code = SentCode(app, "register", "new.user@example.org");
                app.Do("type", "<" + T("InputVerifyCodeTitle") + ">", "000000");
                app.Do("type", "<" + T("AccountName") + ">", "newuser");
                app.Do("type", "<" + T("SetPassword") + ">", "abc12345");
                app.Do("type", "<" + T("ConfirmPassword") + ">", "abc12345");
                app.Do("tap", "check box: [ ]");
                // Cleared so that the refusal waited for next is shown by this tap and not left
                // over from an earlier one.
                TextScreen.Status = null;
                app.Do("tap", "button: " + T("Register"));
                Assert.Contains(T("VerifyCodeIsInvalid"), WaitFor(app, T("VerifyCodeIsInvalid")));
                // A refused code must not create the account, so no newuser record may exist yet.
                Assert.Null(app.Data.FindByName("newuser"));

                // The entry is now located by the text it holds, the earlier typed value, instead
                // of by its placeholder.
                app.Do("type", "\"000000\"", code);
                app.Do("tap", "button: " + T("Register"));
                Assert.Contains("=== LoginPage ===", WaitFor(app, "=== LoginPage ==="));
                // Logging in with the new name and password proves the server stored the account,
                // not just that the page went back.
                Assert.Equal(LoginStatus.LoginSuccess, (await app.LogInAsync("newuser", "abc12345")).LoginStatus);
            }
            finally
            {
                // Logging off and deleting newuser leave the shared app and data as other tests
                // expect, and this runs even when an assertion above failed.
                await app.Manager<ILoginManager>().LogOffAsync();
                app.Data.Accounts.RemoveAll(a => a.Name == "newuser");
                app.Settle();
            }
        }

        [Fact]
        public void TheLoginPagesServerPageAddsAServer()
        {
            var app = MobileApp.Current;
            var config = app.Manager<IClientServerConfigManager>().ServerConfig;
            // The address points at the server's own port, so the added entry can be found and
            // removed exactly.
            var address = "localhost:" + app.Server.Port;
            try
            {
                Assert.Contains("=== ServerSettingPage ===", app.Do("tap", "button: " + T("Server")));
                // Without this wait the typing below could reach the entry before the page has its
                // settings.
                WaitFor(app, "button: " + T("Add")); // the page's settings (its entry's binding, Add) come from a background task
                app.Do("type", "entry: <>", address);
                app.Do("tap", "button: " + T("Add"));
                Assert.Contains(config.ServerUrls, s => s.ServerAddress == address);
            }
            finally
            {
                var added = config.ServerUrls.FirstOrDefault(s => s.ServerAddress == address);
                if (added != null)
                    app.Loop.Invoke(() => config.DeleteServerUrlItem(added));
                app.Do("back");
            }
        }

        [Fact]
        public async Task RecoverThePasswordWithTheSentCodeAndAnUnknownAccountIsRefused()
        {
            var app = MobileApp.Current;
            try
            {
                // The first pass uses an email with no account and must end in UserNotExist before
                // any code is sent.
                app.Do("tap", "button: " + T("RecoverPassword"));
                Assert.Contains("=== RecoverPasswordPage ===", WaitFor(app, "=== RecoverPasswordPage ==="));
                app.Do("type", "<" + T("InputEmailAddress") + ">", "nobody@example.org");
                app.Do("tap", T("GetVerifyCode"));
                Assert.Contains(T("UserNotExist"), WaitFor(app, T("UserNotExist")));
                app.Do("back");

                app.Do("tap", "button: " + T("RecoverPassword"));
                app.Do("type", "<" + T("InputEmailAddress") + ">", "maria.ionescu@example.org");
                app.Do("tap", T("GetVerifyCode"));
                // The second pass resets the nurse account's password: a wrong code is refused
                // first, then the sent one is accepted.
                var code = SentCode(app, "recover", "maria.ionescu@example.org");
                app.Do("type", "<" + T("InputVerifyCodeTitle") + ">", "000000");
                app.Do("type", "<" + T("ResetPassword") + ">", "nurse456");
                app.Do("type", "<" + T("ConfirmPassword") + ">", "nurse456");
                app.Do("tap", "button: " + T("Commit"));
                Assert.Contains(T("VerifyCodeIsInvalid"), WaitFor(app, T("VerifyCodeIsInvalid")));
                app.Do("type", "\"000000\"", code);
                app.Do("tap", "button: " + T("Commit"));
                Assert.Contains("=== LoginPage ===", WaitFor(app, "=== LoginPage ==="));
                // The account is named nurse, so the login shows the new password reached that
                // record.
                Assert.Equal(LoginStatus.LoginSuccess, (await app.LogInAsync("nurse", "nurse456")).LoginStatus);
            }
            finally
            {
                await app.Manager<ILoginManager>().LogOffAsync();
                // Restores the nurse's password, which the avatar test later logs in with.
                app.Data.FindByName("nurse").Password = "nurse123";
                app.Settle();
            }
        }

        [Fact]
        public Task MePageShowsTheNameAndAMyInfoEditIsThereAfterTheNextLogIn() => MobileApp.AsAccount("doctor", "doctor123", async app =>
        {
            app.Do("tap", "button: " + T("My"));
            Assert.Contains("Ana Pop", WaitFor(app, "Ana Pop"));
            app.Do("tap 2"); // the avatar: My info, saved as it opens keeps the account's region
            TextScreen.Status = null;
            app.Do("tap", "button: " + T("Save"));
            WaitFor(app, T("AlterUserInfoSueccess")); // Save sends the info and shows this once the server took it
            // The page was saved without edits, so the region it sent must equal the stored one.
            Assert.Equal("Romania||Cluj", app.Data.FindByName("doctor").Region);
            var accounts = app.Manager<IAccountManager>();
            // The edit goes through the manager directly, with a different region form, and is
            // checked only after a fresh login.
            Assert.True(await accounts.ChangeAccountInfoAsync("Dr. Ana", "RO||Cluj", "City Hospital", "Radiology"));
            await app.Manager<ILoginManager>().LogOffAsync();
            app.Settle();
            app.LogInOnScreen("doctor", "doctor123");
            // CurrentAccountDetail is read after the on-screen login, so it holds what the server
            // returned, not what was sent.
            var detail = accounts.CurrentAccountDetail;
            Assert.Equal(("Dr. Ana", "City Hospital", "Radiology"), (detail.NickName, detail.Hospital, detail.Department));
        }, app =>
        {
            // Sets the doctor's record to fixed values, so the names and region the body reads are
            // the same in every run.
            var doctor = app.Data.FindByName("doctor");
            (doctor.NickName, doctor.Region, doctor.Hospital, doctor.Department) = ("Dr. Ana Pop", "Romania||Cluj", "Central Hospital", "Ultrasound");
        });

        [Fact]
        public async Task ANewAvatarIsUploadedAndShownOnMeAndToAFriend()
        {
            var app = MobileApp.Current;
            var doctor = app.Data.FindByName("doctor");
            // A 64 by 64 teal PNG is written into the app's folder as the avatar to upload.
            var picture = System.IO.Path.Combine(app.Folder, "face.png");
            using (var bitmap = new SkiaSharp.SKBitmap(64, 64))
            {
                bitmap.Erase(SkiaSharp.SKColors.Teal);
                System.IO.File.WriteAllBytes(picture, bitmap.Encode(SkiaSharp.SKEncodedImageFormat.Png, 100).ToArray());
            }
            await MobileApp.AsAccount("doctor", "doctor123", async app =>
            {
                var accounts = app.Manager<IAccountManager>();
                Assert.True(await accounts.ChangeAccountAvatarAsync(picture)); // the avatar preview page's save
                // The upload must have set the doctor's avatar on the server side.
                Assert.False(string.IsNullOrEmpty(doctor.Avatar));
                Assert.Equal(doctor.SmallAvatar, accounts.CurrentAccountDetail.SmallAvatar); // what Me shows
                await app.Manager<ILoginManager>().LogOffAsync();
                app.Settle();

                // Logging in as the nurse views the doctor as a contact, through the contacts
                // manager.
                app.LogInOnScreen("nurse", "nurse123");
                var friend = (await app.Manager<IContactsManager>().GetUserDetailAsync("acc-doctor")).LocalUserAddress;
                Assert.Equal(doctor.SmallAvatar, friend.SmallAvatar);
                // The bytes fetched with the friend's avatar token must equal the file exactly, so
                // the server returns the uploaded picture unchanged.
                Assert.Equal(System.IO.File.ReadAllBytes(picture), await accounts.GetAccountAvatarAsync(friend.AvatarImageToken, null));
            }, app => (doctor.Avatar, doctor.SmallAvatar) = (null, null));
        }

        [Fact]
        public Task ChangePasswordChecksTheOldOne() => MobileApp.AsAccount("doctor", "doctor123", async app =>
        {
            var accounts = app.Manager<IAccountManager>();
            Assert.Equal(ChangePasswordResult.WrongOriginalPassword, await accounts.ChangeAccountPasswordAsync("wrong123", "doctor456"));
            // A refused change must leave the stored password untouched.
            Assert.Equal("doctor123", app.Data.FindByName("doctor").Password);
            Assert.Equal(ChangePasswordResult.Success, await accounts.ChangeAccountPasswordAsync("doctor123", "doctor456"));
            Assert.Equal("doctor456", app.Data.FindByName("doctor").Password);
        }, app => app.Data.FindByName("doctor").Password = "doctor123");

        [Fact]
        public async Task ASecondLogInOfTheAccountLogsTheFirstPhoneOut()
        {
            var app = MobileApp.Current;
            // The first phone is the app itself, logged in on screen as the doctor.
            app.LogInOnScreen("doctor", "doctor123");
            // A second client on the same server port acts as another phone for the same account.
            var second = new ClientLeaf(new LeafIdContext(), LeafMode.SelfKeeping, new TcpCreator("127.0.0.1", app.Server.Port));
            try
            {
                // Cleared so that the log-off notice checked below comes from this second login.
                TextScreen.Status = null;
                var login = LoginResult2.Convert(second.Send(new ClientLoginRequest2 { Name = "doctor", Password = "doctor123", Source = LoginSource.MobileDevice }, 10000));
                Assert.Equal(LoginStatus.Success, login.Status);
                Assert.Contains("=== LoginPage ===", WaitFor(app, "=== LoginPage ==="));
                Assert.Contains(T("AppLogOff"), app.Settle());
                // The server keeps only the second login's session.
                Assert.Equal(new[] { login.AccountSessionId }, app.Data.Sessions.Keys.ToArray());
            }
            finally
            {
                var logoff = new ClientLogoffRequest { Name = "doctor", Password = "doctor123", Source = LoginSource.MobileDevice };
                // The log-off carries the one session id left, which belongs to the second client;
                // FirstOrDefault gives null if none is left.
                logoff.AccountData = new Protocol.Messages.ClientAccountMessage { AccountId = "acc-doctor", SessionId = app.Data.Sessions.Keys.FirstOrDefault() };
                second.Send(logoff, 10000);
                second.Close();
                app.Settle();
            }
        }

        /// <summary>A user's phone that the server sends in clear text is kept as it is; an encrypted one is
        /// decrypted.</summary>
        [Fact]
        public void UserPhoneInClearTextStaysAsItIs()
        {
            var plain = new Alsaren.vCloud.Common.Client.Plugins.BasicDataManagement.Models.UserModel(
                new Alsaren.vCloud.Common.Client.Managers.BasicDataManager.AdminClients.UserInfo { Phone = "0700000001" });
            Assert.Equal("0700000001", plain.Phone);
            // DesBuilder.Encrypt produces the encrypted form, which the model must decrypt back to
            // the same digits.
            var encrypted = new Alsaren.vCloud.Common.Client.Plugins.BasicDataManagement.Models.UserModel(
                new Alsaren.vCloud.Common.Client.Managers.BasicDataManager.AdminClients.UserInfo { Phone = DesBuilder.Encrypt("0700000001") });
            Assert.Equal("0700000001", encrypted.Phone);
        }
    }
}
