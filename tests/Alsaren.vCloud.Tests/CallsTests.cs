using System;
using System.Linq;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.Client;
using Alsaren.vCloud.Protocol.Messages.Client.AddressBook;
using Alsaren.vCloud.Protocol.Messages.Client.Chat;
using Alsaren.vCloud.Protocol.Messages.Client.LiveTalking;
using Alsaren.vCloud.Protocol.Messages.Live;
using Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels;
using Alsaren.vCloud.Push.Configuration;
using Stubs.Host.Mobile;
using Xunit;
using static Alsaren.vCloud.Tests.CommunityTests;

namespace Alsaren.vCloud.Tests
{
    /// <summary>
    /// Calls: a video or voice call from the chat page to a second phone, which accepts or rejects it; and a friend
    /// request to a logged-off account, which it finds at its next log-in; deleting a friend.
    /// </summary>
    [Collection("Forms")]
    public class CallsTests
    {
        /// <summary>Opens the chat with Maria Ionescu and starts a voice (or video) call; returns the call the nurse hears of.</summary>
        static async Task<StartChatNotification> CallNurse(MobileApp app, SecondPhone nurse, LiveTalkingMode mode = LiveTalkingMode.Speech)
        {
            var kind = mode == LiveTalkingMode.Video ? "video" : "voice";
            app.Do("tap", "button: Contacts");
            app.WaitFor("Maria Ionescu"); // the contacts the log-in loads from the server in the background
            app.Do("tap", "Maria Ionescu");
            app.Do("tap", "button: Send message");
            app.WaitFor("=== ChatTablePage ==="); // the chat opens once the server has made its table
            app.Do("tap", "MoreFeature.png");
            var ringing = nurse.NextAsync(StartChatNotification.Convert);
            app.Do("tap", kind == "video" ? "Video call" : "Voice call");
            // The waiting page opens once the server has taken the call (a request off the UI loop).
            Assert.Contains($"Waiting for the {kind} call to be accepted", app.WaitFor($"Waiting for the {kind} call to be accepted"));
            var call = await ringing;
            Assert.Equal("acc-doctor", call.InitiatorId);
            Assert.Equal(mode, call.Mode);
            return call;
        }

        [Fact]
        public async Task NurseAcceptsAVideoCallTheRoomConnectsThemAndTheDoctorsHangUpEndsItOnBoth()
        {
            using var nurse = new SecondPhone(MobileApp.Current, "nurse", "nurse123");
            await AsDoctor(async app =>
            {
                var call = await CallNurse(app, nurse, LiveTalkingMode.Video);
                var accepted = nurse.Send(new AcceptChatRequest { RoomId = call.RoomId, RecipientId = nurse.Login.AccountId, Source = LoginSource.MobileDevice },
                    LiveChatResult.Convert);
                Assert.Equal(LiveStates.OK, accepted.State);
                var talking = app.WaitFor("End consultation"); // the call, on the chat page
                Assert.Contains("End consultation", talking);
                Assert.DoesNotContain("Connecting to the live video...", talking); // the call's view covers the terminal panel

                // Her phone's room stand-in enters the call's room: the doctor's call page gets her camera.
                var remote = ChatTablePageViewModel.ChatRoomViewModel.ChatMemberCollection.OfType<ChatRemoteMemberViewModel>().Single();
                var camera = new TaskCompletionSource<VideoFrameData>(TaskCreationOptions.RunContinuationsAsynchronously);
                remote.PreviewImageReceived += (sender, frame) => camera.TrySetResult(frame);
                var room = new RtcRoom();
                room.Enter(nurse.Login.AccountId, true, call.IntegerRoomId, call.Mode, call.UserSign, call.AppId);
                Assert.True((await camera.Task.WaitAsync(TimeSpan.FromSeconds(10))).Width > 0);
                room.Exit();

                app.Do("tap", "End consultation");
                var hungUp = nurse.NextAsync(HangupNotification.Convert);
                var record = nurse.NextAsync(m => ReceiveMessageNotification.Convert(m) is { } n && n.Content.Contains("TalkTime") ? n : null);
                app.Do("tap", "button: Yes");
                await hungUp;
                Assert.Equal(call.RoomId, (await record).TableId);
                Assert.DoesNotContain("End consultation", app.WaitFor("Call duration"));
            }, app =>
            {
                app.Do("back");
                app.Do("back");
            });
        }

        [Fact]
        public async Task NurseRejectsTheCallAndTheDoctorsChatSaysSo()
        {
            using var nurse = new SecondPhone(MobileApp.Current, "nurse", "nurse123");
            await AsDoctor(async app =>
            {
                var call = await CallNurse(app, nurse);
                var rejected = nurse.Send(new RejectChatRequest { RoomId = call.RoomId, RecipientId = nurse.Login.AccountId, LoginSource = LoginSource.MobileDevice },
                    LiveChatResult.Convert);
                Assert.Equal(LiveStates.OK, rejected.State);
                var chat = app.WaitFor("The other person declined.");
                Assert.Contains("The other person declined.", chat);
                Assert.DoesNotContain("Waiting for the voice call", chat);
            }, app =>
            {
                app.Do("back");
                app.Do("back");
            });
        }

        /// <summary>The call's hands-free button moves the phone's sound between the speaker and the earpiece.</summary>
        [Fact]
        public Task TheHandsFreeButtonSwitchesTheSpeaker() => AsDoctor(async app =>
        {
            app.Do("tap", "button: Contacts");
            app.WaitFor("Maria Ionescu");
            app.Do("tap", "Maria Ionescu");
            app.Do("tap", "button: Send message");
            app.WaitFor("=== ChatTablePage ===");
            var audio = app.Manager<Alsaren.vCloud.Common.Client.Common.Interfaces.IPlatformManager>().AudioPlayHelper;
            var room = ChatTablePageViewModel.ChatRoomViewModel;
            var speaker = audio.IsSpeakerPlay;
            app.Loop.Invoke(() => room.HandsFreeCommand.Execute(null));
            Assert.Equal(!speaker, room.IsSpeakerPlay);
            app.Loop.Invoke(() => room.HandsFreeCommand.Execute(null));
            Assert.Equal(speaker, audio.IsSpeakerPlay);
            await Task.CompletedTask;
        }, app =>
        {
            app.Do("back");
            app.Do("back");
        });

        [Fact]
        public async Task AFriendRequestToTheLoggedOffDoctorReachesHimAtLogIn()
        {
            using (var radiologist = new SecondPhone(MobileApp.Current, "radiologist", "radio123"))
            {
                var sent = radiologist.Send(new ApplyFriendRequest { Id = Guid.NewGuid().ToString("N"), Type = ApplyType.UserAddress, TargetId = "acc-doctor", Message = "I am Ion Rusu." },
                    ResultMessage.Convert);
                Assert.True(sent == CCR.OK);
            }
            await AsDoctor(async app =>
            {
                app.Do("tap", "button: Contacts");
                app.Do("tap", "New friends");
                // The page reads the stored requests in the background; the log-in's system messages store this one.
                Assert.Contains("I am Ion Rusu.", app.WaitFor("I am Ion Rusu."));
                app.Do("tap", "button: Accept");
                Assert.Contains("Already added", app.WaitFor("Already added"));
                await Task.CompletedTask;
            }, app =>
            {
                app.Do("back");
                app.Data.FindById("acc-doctor").Friends.Remove("acc-radiologist");
                app.Data.FindById("acc-radiologist").Friends.Clear();
            });
        }

        [Fact]
        public async Task DoctorDeletesTheNurseWhoHearsOfItAndLeavesHisContacts()
        {
            using var nurse = new SecondPhone(MobileApp.Current, "nurse", "nurse123");
            await AsDoctor(async app =>
            {
                app.Do("tap", "button: Contacts");
                app.WaitFor("Maria Ionescu"); // the contacts the log-in loads from the server in the background
                app.Do("tap", "Maria Ionescu");
                var deleted = nurse.NextAsync(DeleteFriendNotification.Convert);
                app.Do("tap", "Delete friend");
                app.Do("tap", "button: Yes");
                Assert.Equal("acc-doctor", (await deleted).FriendId);
                Assert.DoesNotContain("Maria Ionescu", app.WaitFor("New friends")); // the profile closes once deleted
            }, app =>
            {
                app.Data.FindById("acc-doctor").Friends.Add("acc-nurse");
                app.Data.FindById("acc-nurse").Friends.Add("acc-doctor");
            });
        }
    }
}
