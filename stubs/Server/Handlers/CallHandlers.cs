// stubs/Server — stand-in for the vCloud server: one-to-one voice and video calls of a chat table (the room). A call
// is kept in memory from its start request until it is rejected, cancelled or hung up; the other party hears of each
// step by push, and the end of a call is recorded in the table as a LIVETALKING: chat message (rejected, cancelled or
// its talk time). The media run in the host's RTC room stand-in: the server hands out a room number, a signature and,
// as the call's app id, the port of its RTC service on its own host, where the room stand-ins of both members meet;
// and it keeps each member's heartbeat on the live service, which is this server's own address.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.Client;
using Alsaren.vCloud.Protocol.Messages.Client.Chat;
using Alsaren.vCloud.Protocol.Messages.Client.LiveTalking;
using Alsaren.vCloud.Protocol.Messages.Live;

namespace Alsaren.vCloud.Stubs.Server.Handlers
{
    public class CallData
    {
        public string RoomId { get; set; }
        public int IntegerRoomId { get; set; }
        public string InitiatorId { get; set; }
        public string RecipientId { get; set; }
        public LiveTalkingMode Mode { get; set; }
        public DateTime? AcceptedTime { get; set; }
    }

    public static class CallHandlers
    {
        /// <param name="record">Stores a message in a chat table and pushes it to the table's members.</param>
        public static void Register(StandInServer server, StartData data, Action<string, string, string> record)
        {
            var handlers = server.Handlers;
            var calls = new ConcurrentDictionary<string, CallData>();
            var liveServiceUrl = "127.0.0.1:" + server.Port;
            var nextRoom = 1000;
            var rtc = StartRtcService(data, calls);
            bool online(string accountId) => data.Sessions.Values.Contains(accountId);
            CallData callOf(string roomId, string memberId) =>
                calls.TryGetValue(roomId ?? string.Empty, out var call) && (call.InitiatorId == memberId || call.RecipientId == memberId) ? call : null;
            // Ends the call: the other party hears of it and the table gets the call's record from the ending member.
            void end(CallData call, string memberId, Func<Message> notification, string outcome)
            {
                calls.TryRemove(call.RoomId, out _);
                CommunityHandlers.Push(server, data, call.InitiatorId == memberId ? call.RecipientId : call.InitiatorId, notification);
                record(call.RoomId, memberId, call.AcceptedTime is { } accepted
                    ? $"LIVETALKING:{call.Mode} TalkTime {DateTime.UtcNow - accepted:mm\\:ss}"
                    : $"LIVETALKING:{call.Mode}:{outcome}");
            }

            handlers.Register<CheckChatLiveModeRequest>((request, leaf) => new CheckChatLiveModeResult
            {
                LiveProtocolModel = LiveProtocolModel.RTC, LiveUrl = liveServiceUrl, RecipientOnline = online(request.RecipientId),
            });
            handlers.Register<GetLiveServiceUrlRequest>((request, leaf) => new GetLiveServiceUrlResult { Url = liveServiceUrl });
            handlers.Register<GetLiveTalkingServerUrlRequest>((request, leaf) => new GetLiveTalkingServerUrlResult { ServerUrl = liveServiceUrl });
            // A call rings at the recipient while it is logged in and in no other call.
            handlers.Register<StartChatRequest1>((request, leaf) =>
            {
                if (LoginHandlers.AccountOf(data, request) is not { } account) return CCR.SessionUnauthenticated;
                if (data.FindById(request.RecipientId) == null) return new LiveChatResult1 { State = LiveStates.FriendsAccountIsNotExsiting };
                if (!online(request.RecipientId)) return new LiveChatResult1 { State = LiveStates.RecipientOffline };
                if (calls.Values.Any(c => c.RecipientId == request.RecipientId || c.InitiatorId == request.RecipientId))
                    return new LiveChatResult1 { State = LiveStates.OtherIsBusy };
                var call = new CallData
                {
                    RoomId = request.RoomId, IntegerRoomId = System.Threading.Interlocked.Increment(ref nextRoom),
                    InitiatorId = account.Id, RecipientId = request.RecipientId, Mode = request.Mode,
                };
                if (!calls.TryAdd(call.RoomId, call)) return new LiveChatResult1 { State = LiveStates.OtherIsBusy };
                CommunityHandlers.Push(server, data, call.RecipientId, () => new StartChatNotification
                {
                    LiveProtocol = LiveProtocol.TRtc, InitiatorId = account.Id, RoomId = call.RoomId, Mode = call.Mode,
                    FeatureSource = request.FeatureSource, IntegerRoomId = call.IntegerRoomId, UserSign = Sign(call.RecipientId, call),
                    AppId = rtc.Port,
                });
                return new LiveChatResult1
                {
                    State = LiveStates.OK, LiveProtocol = LiveProtocol.TRtc, IntegerRoomId = call.IntegerRoomId,
                    UserSign = Sign(account.Id, call), AppId = rtc.Port,
                };
            });
            handlers.Register<AcceptChatRequest>((request, leaf) =>
            {
                if (LoginHandlers.AccountOf(data, request) is not { } account) return CCR.SessionUnauthenticated;
                if (callOf(request.RoomId, account.Id) is not { } call || call.RecipientId != account.Id || call.AcceptedTime != null)
                    return new LiveChatResult { State = LiveStates.RoomNotExisting };
                call.AcceptedTime = DateTime.UtcNow;
                CommunityHandlers.Push(server, data, call.InitiatorId, () => new AcceptChatNotification { SubscriberId = account.Id, RoomId = call.RoomId });
                return new LiveChatResult { State = LiveStates.OK, LiveProtocol = LiveProtocol.TRtc };
            });
            handlers.Register<RejectChatRequest>((request, leaf) =>
            {
                if (LoginHandlers.AccountOf(data, request) is not { } account) return CCR.SessionUnauthenticated;
                if (callOf(request.RoomId, account.Id) is not { } call || call.RecipientId != account.Id)
                    return new LiveChatResult { State = LiveStates.RoomNotExisting };
                end(call, account.Id, () => new RejectChatNotification { SubscriberId = account.Id, RoomId = call.RoomId }, "Rejected");
                return new LiveChatResult { State = LiveStates.OK, LiveProtocol = LiveProtocol.TRtc };
            });
            handlers.Register<CancelStartChatRequest>((request, leaf) =>
            {
                if (LoginHandlers.AccountOf(data, request) is not { } account) return CCR.SessionUnauthenticated;
                if (callOf(request.RoomId, account.Id) is not { } call || call.InitiatorId != account.Id)
                    return new LiveChatResult { State = LiveStates.RoomNotExisting };
                end(call, account.Id, () => new CancelStartChatNotification(), "HasCancelled");
                return new LiveChatResult { State = LiveStates.OK, LiveProtocol = LiveProtocol.TRtc };
            });
            handlers.Register<HangupRequest>((request, leaf) =>
            {
                if (LoginHandlers.AccountOf(data, request) is not { } account) return CCR.SessionUnauthenticated;
                if (callOf(request.RoomId, account.Id) is not { } call) return new LiveChatResult { State = LiveStates.RoomNotExisting };
                end(call, account.Id, () => new HangupNotification(), "HasCancelled");
                return new LiveChatResult { State = LiveStates.OK, LiveProtocol = LiveProtocol.TRtc };
            });
            // A member's heartbeat on the live service (its own link): alive while the call lasts.
            handlers.Register<LiveHeartRateRequest>((request, leaf) =>
                callOf(request.RoomId, request.SubscriberId) != null ? CCR.OK : (Message)CCR.TableNotExits);
        }

        // The RTC service: a member's room stand-in connects and names its room and signature (a line); once the call's
        // other member is in the room too, it is sent that member's id (a line) and, in a video call, that member's camera
        // as raw frames (a plain picture every two seconds) until one of them leaves.
        static IPEndPoint StartRtcService(StartData data, ConcurrentDictionary<string, CallData> calls)
        {
            var inRoom = new ConcurrentDictionary<(int, string), bool>();
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Task.Run(async () =>
            {
                while (true)
                {
                    var member = await listener.AcceptTcpClientAsync();
                    _ = Task.Run(async () =>
                    {
                        using (member)
                        {
                            var stream = member.GetStream();
                            var words = (await new StreamReader(stream).ReadLineAsync() ?? string.Empty).Split(' ');
                            var call = calls.Values.FirstOrDefault(c => words.Length == 2 && c.IntegerRoomId.ToString() == words[0]);
                            var id = call == null ? null : new[] { call.InitiatorId, call.RecipientId }.FirstOrDefault(m => Sign(m, call) == words[1]);
                            if (id == null) return;
                            var other = id == call.InitiatorId ? call.RecipientId : call.InitiatorId;
                            inRoom[(call.IntegerRoomId, id)] = true;
                            Console.WriteLine($"rtc room {call.IntegerRoomId}: {data.FindById(id)?.Name} enters");
                            var left = stream.CopyToAsync(Stream.Null); // ends when the member closes its side
                            try
                            {
                                while (!left.IsCompleted && !inRoom.ContainsKey((call.IntegerRoomId, other)))
                                    await Task.WhenAny(left, Task.Delay(200));
                                if (!left.IsCompleted)
                                {
                                    await stream.WriteAsync(Encoding.UTF8.GetBytes(other + "\n"));
                                    Console.WriteLine($"rtc room {call.IntegerRoomId}: {data.FindById(id)?.Name} connected to {data.FindById(other)?.Name}");
                                }
                                while (!left.IsCompleted && inRoom.ContainsKey((call.IntegerRoomId, other)))
                                {
                                    if (call.Mode == LiveTalkingMode.Video)
                                        await stream.WriteAsync(TerminalHandlers.PlainFrame);
                                    await Task.WhenAny(left, Task.Delay(2000));
                                }
                            }
                            catch (IOException) { }
                            inRoom.TryRemove((call.IntegerRoomId, id), out _);
                            Console.WriteLine($"rtc room {call.IntegerRoomId}: {data.FindById(id)?.Name} leaves");
                        }
                    });
                }
            });
            return (IPEndPoint)listener.LocalEndpoint;
        }

        // The member's signature for entering the room.
        private static string Sign(string accountId, CallData call) =>
            Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes($"{accountId}:{call.IntegerRoomId}"));
    }
}
