using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Network.Leaf;
using Alsaren.IUS.Common.Network.Tcp;
using Alsaren.IUS.Common.Transfer;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels;
using Alsaren.vCloud.Common.Client.Managers.vCloudClient;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages;
using Alsaren.vCloud.Protocol.Messages.Client;
using Alsaren.vCloud.Protocol.Messages.Client.AddressBook;
using Alsaren.vCloud.Protocol.Messages.Client.Chat;
using Alsaren.vCloud.Protocol.Messages.Client.Login;
using Alsaren.vCloud.Protocol.Messages.Login;
using Alsaren.vCloud.Stubs.Server;
using Alsaren.vCloud.Stubs.Server.Handlers;
using Xunit;

namespace Alsaren.vCloud.Tests
{
    /// <summary>
    /// Chat, contacts, friends, groups and calls, through the Mobile app's pages against the stand-in server.
    /// </summary>
    [Collection("Forms")]
    public class CommunityTests
    {
        /// <summary>Runs the job as doctor, logged in on the login page as a person does, from the main page's Community
        /// tab; after it, back to the main page's first tab, as the app starts, and logs off.</summary>
        internal static Task AsDoctor(Func<MobileApp, Task> job, Action<MobileApp> putBack = null) => MobileApp.AsAccount("doctor", "doctor123", async app =>
        {
            Assert.Contains("button: Contacts", app.Do("tap", "Community")); // its header: picture and title
            await job(app);
        }, app =>
        {
            putBack?.Invoke(app);
            for (var i = 0; i < 3 && !app.Settle().Contains("button: Home"); i++)
                app.Do("back");
            app.Do("tap", "button: Home");
        });

        /// <summary>The second phone: a plain client leaf logged in with the protocol's messages.</summary>
        internal sealed class SecondPhone : IDisposable
        {
            public ClientLeaf Leaf { get; }
            public LoginResult2 Login { get; }
            public event EventHandler<Message> Pushed;

            readonly string name, password;

            public SecondPhone(MobileApp app, string name, string password) : this(app.Server, name, password)
            {
            }

            public SecondPhone(StandInServer server, string name, string password)
            {
                this.name = name;
                this.password = password;
                Leaf = new ClientLeaf(new LeafIdContext(), LeafMode.SelfKeeping, new TcpCreator("127.0.0.1", server.Port));
                Leaf.MessageArrived += (sender, e) => Pushed?.Invoke(this, e);
                Login = LoginResult2.Convert(Raw(new ClientLoginRequest2 { Name = name, Password = password, Source = LoginSource.MobileDevice }));
                Assert.Equal(LoginStatus.Success, Login.Status);
            }

            public T Send<T>(Protocol.Messages.ClientRequestMessage request, Func<Message, T> convert)
            {
                request.AccountData = new ClientAccountMessage { AccountId = Login.AccountId, SessionId = Login.AccountSessionId };
                return convert(Raw(request));
            }

            // Past ClientLeafExtension.Send, whose account-data hook is the Mobile app's (one per process).
            Message Raw(Message message)
            {
                TransferMessageHelper.SetMessageProperties((DictionaryMessage)message);
                return Leaf.Send(Leaf.ApplyToken(), message, 10000);
            }

            /// <summary>Waits for a push the server sends this phone.</summary>
            public async Task<T> NextAsync<T>(Func<Message, T> convert) where T : class
            {
                var arrived = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);
                EventHandler<Message> handler = (sender, m) => { if (convert(m) is { } t) arrived.TrySetResult(t); };
                Pushed += handler;
                try { return await arrived.Task.WaitAsync(TimeSpan.FromSeconds(20)); }
                finally { Pushed -= handler; }
            }

            public void Dispose()
            {
                // ClientLogoffRequest carries its own AccountData member.
                var logoff = new ClientLogoffRequest { Name = name, Password = password, Source = LoginSource.MobileDevice };
                logoff.AccountData = new ClientAccountMessage { AccountId = Login.AccountId, SessionId = Login.AccountSessionId };
                Raw(logoff);
                Leaf.Close();
            }
        }

        [Fact]
        public async Task DoctorSendsNurseATextWhichIsPushedToHerAndHerAnswerShows()
        {
            var app = MobileApp.Current;
            using var nurse = new SecondPhone(app, "nurse", "nurse123");
            await AsDoctor(async app =>
            {
                app.Do("tap", "button: Contacts");
                app.WaitFor("Maria Ionescu"); // the contacts the log-in loads from the server in the background
                app.Do("tap", "Maria Ionescu");
                app.Do("tap", "button: Send message");
                app.WaitFor("=== ChatTablePage ==="); // the chat opens once the server has made its table
                var pushed = nurse.NextAsync(ReceiveMessageNotification.Convert);
                app.Do("type", "entry:", "Hello nurse");
                Assert.Contains("Hello nurse", app.Do("tap", "button: Send"));
                var message = await pushed;
                Assert.Equal("acc-doctor", message.SenderId);
                Assert.Contains("Hello nurse", message.Content);

                // Her answer goes into the table the server made for them: the doctor's open chat shows it.
                nurse.Send(new SendMessageRequest { TableId = message.TableId, SenderId = nurse.Login.AccountId, NickName = "nurse",
                    Content = message.Content.Replace("Hello nurse", "Hello doctor") }, SendMessageResult.Convert);
                Assert.Contains("Hello doctor", app.WaitFor("Hello doctor"));
            }, app =>
            {
                app.Do("back");
                app.Do("back");
            });
        }

        [Fact]
        public async Task DoctorAddsAThirdAccountBySearchWhichAcceptsAndBothListEachOther()
        {
            var app = MobileApp.Current;
            using var radiologist = new SecondPhone(app, "radiologist", "radio123");
            await AsDoctor(async app =>
            {
                app.Do("tap", "ChatAdd.png");
                app.Do("tap", "Friend request");
                app.Do("type", "search:", "Rusu");
                Assert.Contains("Ion Rusu", app.WaitFor("Ion Rusu")); // the server's answer to the search
                app.Do("tap", "Ion Rusu");
                app.Do("tap", "button: Friend request");
                var applied = radiologist.NextAsync(ApplyFriendNotification.Convert);
                app.Do("tap", "button: Send");
                var apply = await applied;
                Assert.Equal("acc-doctor", apply.SenderId);

                var befriended = radiologist.NextAsync(BeFriendsNotification.Convert);
                var accepted = radiologist.Send(new ApplyFriendResult { ApplyId = apply.ApplyId, Status = ApplyResultStatus.Agree, ApplyType = ApplyType.UserAddress },
                    ResultMessage.Convert);
                Assert.True(accepted == CCR.OK);
                Assert.Equal("acc-doctor", (await befriended).OtherPartyId);
                app.Do("back");
                app.Do("back");
                app.Do("tap", "button: Contacts");
                Assert.Contains("Ion Rusu", app.WaitFor("Ion Rusu")); // the doctor's own push of the friendship adds him
            }, app =>
            {
                app.Data.FindById("acc-doctor").Friends.Remove("acc-radiologist");
                app.Data.FindById("acc-radiologist").Friends.Clear();
            });
        }

        /// <summary>Two phones log in at once to a server of their own and ask for the Home banners together, as their
        /// main pages do: each gets them (the server's first answers of them go out at the same time), and one's friend
        /// request is pushed to the other.</summary>
        [Fact]
        public async Task TwoPhonesLoggedInAtOnceBothGetTheBannersAndOnesFriendRequestReachesTheOther()
        {
            using var server = new StandInServer();
            server.Start(0);
            LoginHandlers.Register(server, StartData.Load(Path.Combine(AppContext.BaseDirectory, "Handlers", "start-data.json")), MobileApp.Current.Storage.Url);
            var phones = await Task.WhenAll(Task.Run(() => new SecondPhone(server, "doctor", "doctor123")),
                Task.Run(() => new SecondPhone(server, "radiologist", "radio123")));
            using var doctor = phones[0];
            using var radiologist = phones[1];

            var banners = await Task.WhenAll(phones.SelectMany(phone => Enumerable.Repeat(phone, 2)).Select(phone =>
            {
                var frontPage = new FrontPage();
                frontPage.Initialize(phone.Login.AccountId, phone.Leaf);
                return frontPage.GetAllBannersAsync();
            }));
            Assert.All(banners, list => Assert.Equal(2, list?.Count));

            var applied = radiologist.NextAsync(ApplyFriendNotification.Convert);
            var sent = doctor.Send(new ApplyFriendRequest { Type = ApplyType.UserAddress, SenderId = "acc-doctor", TargetId = "acc-radiologist" },
                ResultMessage.Convert);
            Assert.True(sent == CCR.OK);
            Assert.Equal("acc-doctor", (await applied).SenderId);
        }

        [Fact]
        public async Task DoctorCreatesAGroupWhichTheMemberHearsOfAndTheMemberWhoExitsLeavesIt()
        {
            var app = MobileApp.Current;
            using var nurse = new SecondPhone(app, "nurse", "nurse123");
            await AsDoctor(async app =>
            {
                // The page offers the contacts that the log-in loads from the server in the background.
                TerminalsTests.Until(app, () => app.Manager<IContactsManager>().ContactsAddresses.Any(c => c.Id == "acc-nurse"));
                app.Do("tap", "ChatAdd.png");
                app.Do("tap", "Start group chat");
                app.Do("type", "entry:", "Ward 3");
                app.Do("tap", "check box:");
                var created = nurse.NextAsync(GroupCreatedNotification.Convert);
                app.Do("tap", "button: OK");
                var groupId = (await created).GroupId;
                app.WaitFor("button: Contacts"); // the page closes on the server's answer, which adds the group to the doctor's list (her push may come first)

                var exited = nurse.Send(new ExitGroupRequest { GroupId = groupId, MemberId = nurse.Login.AccountId }, ResultMessage.Convert);
                Assert.True(exited == CCR.OK);
                app.Do("tap", "button: Contacts");
                app.Do("tap", "Group.png");
                app.Do("tap", "Ward 3");
                var info = app.WaitFor("Ana Pop"); // the members come with the group's detail from the server
                Assert.Contains("Ana Pop", info);
                Assert.DoesNotContain("Maria Ionescu", info);
                app.Do("back");
                app.Do("back");
            });
        }

        /// <summary>A member's new name, which the doctor's app learns on opening his profile from the group's
        /// members, renames his messages but leaves the open group chat's title as it is.</summary>
        [Fact]
        public async Task AGroupChatKeepsItsTitleWhenAMembersNameChanges()
        {
            var app = MobileApp.Current;
            var ion = app.Data.FindById("acc-radiologist");
            var fullName = ion.FullName;
            app.Data.FindById("acc-doctor").Friends.Add("acc-radiologist");
            ion.Friends.Add("acc-doctor");
            using var radiologist = new SecondPhone(app, "radiologist", "radio123");
            await AsDoctor(async app =>
            {
                TerminalsTests.Until(app, () => app.Manager<IContactsManager>().ContactsAddresses.Any(c => c.Id == "acc-radiologist"));
                app.Do("tap", "ChatAdd.png");
                app.Do("tap", "Start group chat");
                app.Do("type", "entry:", "Night shift");
                var box = System.Text.RegularExpressions.Regex.Match(app.WaitFor("Ion Rusu"),
                    @"\[(\d+)\] check box: \[ \]\n\[\d+\] image: picture\n\[\d+\] Ion Rusu\n").Groups[1].Value;
                app.Do("tap " + box);
                var created = radiologist.NextAsync(GroupCreatedNotification.Convert);
                app.Do("tap", "button: OK");
                var groupId = (await created).GroupId;
                app.WaitFor("button: Contacts");
                radiologist.Send(new SendMessageRequest { TableId = groupId, SenderId = radiologist.Login.AccountId, NickName = "radiologist",
                    Content = "TEXT:Ready for the night" }, SendMessageResult.Convert);
                app.Do("tap", "button: Chats");
                app.WaitFor("Night shift");
                app.Do("tap", "Night shift");
                Assert.Contains("[2] Night shift\n", app.WaitFor("Ready for the night"));

                ion.FullName = "Ion Pop";
                app.Do("tap 3"); // the title's group image: the group's members
                app.WaitFor("Ion Pop"); // the members come with the group's detail from the server
                Assert.Contains("Ion Pop", app.Do("tap", "Ion Pop")); // his profile
                app.Do("back");
                var chat = app.Do("back");
                Assert.Contains("=== ChatTablePage ===", chat);
                Assert.Contains("[2] Night shift\n", chat);
                Assert.Contains("Ion Pop", chat); // his message's sender
            }, app =>
            {
                ion.FullName = fullName;
                app.Data.FindById("acc-doctor").Friends.Remove("acc-radiologist");
                ion.Friends.Remove("acc-doctor");
                app.Do("back");
            });
        }

        [Fact]
        public async Task DoctorSendsNurseAPictureFromTheGalleryWhichIsUploadedAndPushed()
        {
            var app = MobileApp.Current;
            var picture = System.IO.Path.Combine(app.Folder, "ward.png");
            using (var bitmap = new SkiaSharp.SKBitmap(32, 24))
            using (var file = System.IO.File.Create(picture))
                bitmap.Encode(file, SkiaSharp.SKEncodedImageFormat.Png, 100);
            app.Loop.Invoke(() => global::Stubs.Host.Mobile.MobileStart.Gallery(picture));
            using var nurse = new SecondPhone(app, "nurse", "nurse123");
            await AsDoctor(async app =>
            {
                app.Do("tap", "button: Contacts");
                app.WaitFor("Maria Ionescu"); // the contacts the log-in loads from the server in the background
                app.Do("tap", "Maria Ionescu");
                app.Do("tap", "button: Send message");
                app.WaitFor("=== ChatTablePage ==="); // the chat opens once the server has made its table
                app.Do("tap", "MoreFeature.png");
                app.Do("tap", "ChooseImageFeature.png");
                app.Do("tap", "ward.png");
                var pushed = nurse.NextAsync(ReceiveMessageNotification.Convert);
                app.Do("tap", "button: OK");
                var message = await pushed;
                Assert.StartsWith("IMAGE:", message.Content);
                // The doctor's own message whose content is the picture: its image item between the mark and the time.
                Assert.Matches(@"MyMessageTriangle\.png\n\[\d+\] image: picture\n\[\d+\] \d{4}\.\d\d\.\d\d ", app.Settle());
                app.Do("back");
                app.Do("back");
            });
        }

        [Fact]
        public Task ContactSearchFindsByNameAndShowsNoneWithoutMatch() => AsDoctor(async app =>
        {
            app.Do("tap", "button: Contacts");
            app.WaitFor("Maria Ionescu"); // the contacts the log-in loads from the server in the background
            Assert.Contains("Maria Ionescu", app.Do("type", "search:", "Maria"));
            Assert.DoesNotContain("Maria Ionescu", app.Do("type", "search:", "zzz"));
            Assert.Contains("Maria Ionescu", app.Do("type", "search:", ""));
            await Task.CompletedTask;
        });

        /// <summary>A broader search after a narrower one lists again the contacts that the narrower one hid.</summary>
        [Fact]
        public Task ShorteningASearchShowsContactsItHidBefore()
        {
            var app = MobileApp.Current;
            var ion = app.Data.FindById("acc-radiologist");
            app.Data.FindById("acc-doctor").Friends.Add("acc-radiologist");
            ion.Friends.Add("acc-doctor");
            return AsDoctor(async app =>
            {
                app.Do("tap", "button: Contacts");
                app.WaitFor("Ion Rusu"); // the contacts the log-in loads from the server in the background
                Assert.DoesNotContain("Ion Rusu", app.Do("type", "search:", "Maria"));
                Assert.Contains("Ion Rusu", app.Do("type", "search:", "Ion")); // Ion Rusu and Maria Ionescu
                app.Do("type", "search:", "");
                await Task.CompletedTask;
            }, app =>
            {
                app.Data.FindById("acc-doctor").Friends.Remove("acc-radiologist");
                ion.Friends.Remove("acc-doctor");
            });
        }

        /// <summary>The queues that send and receive chat data run their jobs on a SequenceExecutor: a job that
        /// throws ends the run as a failed job, and the next job added still runs.</summary>
        [Fact]
        public async Task ExecutorRunsTheNextJobAfterOneThatThrows()
        {
            var executor = new Alsaren.IUS.Common.Utilities.Executors.SequenceExecutor<string>("Test queue");
            executor.Add(_ => throw new IOException("download failed"), "first");
            for (var i = 0; i < 100 && executor.GetExecutingStatus(); i++)
                await Task.Delay(50);
            var ran = new TaskCompletionSource<string>();
            executor.Add(name => ran.TrySetResult(name), "second");
            Assert.Equal("second", await ran.Task.WaitAsync(TimeSpan.FromSeconds(5)));
        }

        [Fact]
        public Task AChatsLastMessageFromTheDayBeforeYesterdayShowsItsWeekday() => AsDoctor(async app =>
        {
            app.Do("tap", "button: Contacts");
            app.WaitFor("Maria Ionescu");
            app.Do("tap", "Maria Ionescu");
            app.Do("tap", "button: Send message");
            app.WaitFor("=== ChatTablePage ===");
            app.Do("type", "entry:", "Did you see the scan?");
            app.Do("tap", "button: Send");
            var data = app.Manager<ILocalDataManager>();
            var tableId = data.GetMany<LocalMessage>(m => m.Content.Contains("Did you see the scan?")).Single().TableId;
            var messages = data.GetMany<LocalMessage>(m => m.TableId == tableId).ToList();
            var sentAt = messages.ToDictionary(m => m.Id, m => m.UpdateTime);
            // The chat's messages were sent by 23:59:59 on the day before yesterday: one whole day and some hours ago.
            var dayBeforeYesterday = DateTime.Today.AddDays(-1).AddSeconds(-1);
            messages.ForEach(m => { m.UpdateTime = dayBeforeYesterday.ToUniversalTime(); data.Store(m); });
            try
            {
                var table = data.Get<LocalChatTable>(tableId);
                ChatTabCellViewModel cell = null;
                app.Loop.Invoke(() => cell = new ChatTabCellViewModel(table, () => { }, () => { }));
                Assert.Equal(TranslateHelper.Translate(dayBeforeYesterday.DayOfWeek.ToString()), cell.LatestTime);
            }
            finally
            {
                messages.ForEach(m => { m.UpdateTime = sentAt[m.Id]; data.Store(m); });
            }
            await Task.CompletedTask;
        }, app =>
        {
            app.Do("back");
            app.Do("back");
        });
    }
}
