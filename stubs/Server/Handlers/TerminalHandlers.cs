// stubs/Server — stand-in for the vCloud server: the account's ultrasound terminals (assign one by its unique code,
// find, rename/recover, remove) and their live video (enter and exit a terminal's live stream), from StartData. The
// live streams (the terminals', the courses') come from the server's stream stand-in: a listener on a free loopback
// port that the live addresses handed out point at (its frames are raw: nothing to decode).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.Acquisition;
using Alsaren.vCloud.Protocol.Messages.Client;
using Alsaren.vCloud.Protocol.Messages.Client.AssignTermianl;
using Alsaren.vCloud.Protocol.Messages.Client.AssignTerminal;
using Alsaren.vCloud.Protocol.Messages.Client.Live;
using Alsaren.vCloud.Protocol.Messages.Common;

namespace Alsaren.vCloud.Stubs.Server.Handlers
{
    public static class TerminalHandlers
    {
        /// <summary>Terminal id → account ids watching its live video now.</summary>
        static readonly ConcurrentDictionary<string, HashSet<string>> watchers = new ConcurrentDictionary<string, HashSet<string>>();
        static readonly ConditionalWeakTable<StandInServer, IPEndPoint> streamServers = new ConditionalWeakTable<StandInServer, IPEndPoint>();

        /// <summary>A live address of the data (rtmp://127.0.0.1/live/NAME) as the server's stream stand-in serves it.</summary>
        public static string StreamUrl(StandInServer server, string liveUrl)
        {
            var streams = streamServers.GetValue(server, s => StartStreamServer());
            return new UriBuilder(liveUrl) { Host = streams.Address.ToString(), Port = streams.Port }.Uri.ToString();
        }

        public static void Register(StandInServer server, StartData data)
        {
            var handlers = server.Handlers;
            handlers.Register<AssignUserTerminalByUniqueIdRequest2>((request, leaf) =>
            {
                var account = LoginHandlers.AccountOf(data, request);
                if (account == null) return CCR.SessionUnauthenticated;
                var terminal = data.Terminals.FirstOrDefault(t =>
                    string.Equals(t.UniqueId, request.TerminalUniqueId?.Trim(), StringComparison.OrdinalIgnoreCase));
                var result = terminal == null ? AssignResult.TerminalNotExist
                    : account.TerminalIds.Contains(terminal.Id) ? AssignResult.TerminalExist
                    : AssignResult.Success;
                // The first account to take a terminal sets up its info (name, cover).
                var canEditInfo = terminal != null && !data.Accounts.Any(a => a.TerminalIds.Contains(terminal.Id));
                if (result == AssignResult.Success) account.TerminalIds.Add(terminal.Id);
                Console.WriteLine($"assign terminal {request.TerminalUniqueId} to {account.Name}: {result}");
                return new AssignUserTerminalByUniqueIdResult2
                {
                    AssignResult = result, CanEditInfo = canEditInfo,
                    TerminalMessage = result == AssignResult.Success ? Message(data, terminal, account) : null,
                };
            });
            handlers.Register<FindTerminalsRequest5>((request, leaf) =>
            {
                var account = data.FindById(request.UserId) ?? LoginHandlers.AccountOf(data, request);
                if (account == null) return CCR.SessionUnauthenticated;
                return new FindTerminalsResult5
                {
                    EntityMessages = TerminalsOf(data, account)
                        .Where(t => string.IsNullOrEmpty(request.FindString) || t.Name.Contains(request.FindString, StringComparison.OrdinalIgnoreCase)
                                    || (t.Description ?? string.Empty).Contains(request.FindString, StringComparison.OrdinalIgnoreCase))
                        .Select(t => LiveMessage(data, t, account)).ToList(),
                };
            });
            handlers.Register<FindTerminalByNameRequest>((request, leaf) =>
            {
                var terminal = data.Terminals.FirstOrDefault(t => string.Equals(t.Name, request.TerminalName, StringComparison.OrdinalIgnoreCase));
                return new FindTerminalByNameResult { Termianl = terminal == null ? null : Message(data, terminal, null) };
            });
            handlers.Register<GetUniquedIdByTerminalNameRequest>((request, leaf) => new GetUniquedIdByTerminalNameResult
            {
                TerminalUniqueId = data.Terminals.FirstOrDefault(t => string.Equals(t.Name, request.TerminalName, StringComparison.OrdinalIgnoreCase))?.UniqueId ?? string.Empty,
            });
            handlers.Register<DeleteUserTerminalRequest>((request, leaf) =>
            {
                var account = data.FindById(request.AccountId) ?? LoginHandlers.AccountOf(data, request);
                if (account == null) return CCR.SessionUnauthenticated;
                var removed = account.TerminalIds.Remove(request.TerminalId);
                Console.WriteLine($"remove terminal {request.TerminalId} from {account.Name}: {(removed ? "OK" : "not assigned")}");
                return removed ? CCR.OK : (Message)CCR.TerminalAlreadyDeleted;
            });
            handlers.Register<ChangeTerminalInfoRequest>((request, leaf) =>
            {
                var account = LoginHandlers.AccountOf(data, request);
                if (account == null) return CCR.SessionUnauthenticated;
                var terminal = TerminalsOf(data, account).FirstOrDefault(t => t.Id == request.TerminalId);
                if (terminal == null) return CCR.TerminalAlreadyDeleted;
                terminal.Description = request.Description;
                terminal.FileToken = request.FileToken;
                terminal.IsRecommendedPoster = request.IsRecommendedPoster;
                Console.WriteLine($"terminal {terminal.Id} info: \"{terminal.Description}\", cover {terminal.FileToken}");
                return CCR.OK;
            });
            // The add-terminal form's older way: the organizations of a region, a new terminal (in one of them or a new
            // one), an existing terminal taken by its name and password.
            handlers.Register<FindOrganizationInfosRequest>((request, leaf) => new FindOrganizationInfosResult
            {
                OrganizationInfos = data.Organizations.Where(o => (o.Country == null || o.Country == request.CountryName) && (o.City == null || o.City == request.CityName))
                    .Select(o => new OrganBaseInfoMessage { OrganizationId = o.Id, Name = o.Name, Description = o.Description }).ToList(),
            });
            handlers.Register<AddTerminalWithOrganizationIdRequest>((request, leaf) =>
                AddTerminal(data, LoginHandlers.AccountOf(data, request), request.TerminalName, request.TerminalModel, request.TerminalPassword,
                    data.Organizations.FirstOrDefault(o => o.Id == request.OrganizationId), request.Description, request.FileToken, request.IsLive, request.IsRecommendedPoster));
            handlers.Register<AddTerminalWithNewOrganizationRequest>((request, leaf) =>
            {
                if (data.Organizations.Any(o => o.Name == request.OrganizationName)) return new DuplicatedOrganizationNameResult();
                var organization = new OrganizationData
                {
                    Id = "org-" + Guid.NewGuid().ToString("N").Substring(0, 8), Name = request.OrganizationName,
                    Description = request.OrganizationDescription, Country = request.CountryName, City = request.CityName,
                };
                var reply = AddTerminal(data, LoginHandlers.AccountOf(data, request), request.TerminalName, request.TerminalModel, request.TerminalPassword,
                    organization, request.Description, request.FileToken, request.IsLive, request.IsRecommendedPoster);
                if (reply is AddTerminalResult) data.Organizations.Add(organization);
                return reply;
            });
            handlers.Register<AssignUserTerminalByNameRequest>((request, leaf) =>
            {
                var account = LoginHandlers.AccountOf(data, request);
                if (account == null) return CCR.SessionUnauthenticated;
                var terminal = data.Terminals.FirstOrDefault(t => string.Equals(t.Name, request.TerminalName, StringComparison.OrdinalIgnoreCase));
                if (terminal == null) return CCR.TerminalAlreadyDeleted;
                if (terminal.Password != request.TerminalPassword) return CCR.TerminalPassordWrong;
                if (!account.TerminalIds.Contains(terminal.Id)) account.TerminalIds.Add(terminal.Id);
                Console.WriteLine($"assign terminal {terminal.Name} to {account.Name} by its password");
                return CCR.OK;
            });
            handlers.Register<EnterTerminalMultiLiveRequset>((request, leaf) =>
            {
                var account = LoginHandlers.AccountOf(data, request);
                if (account == null) return CCR.SessionUnauthenticated;
                var terminal = data.Terminals.FirstOrDefault(t => t.Id == request.TerminalId);
                var canWatch = terminal != null && terminal.Online && !string.IsNullOrEmpty(terminal.LiveUrl);
                Console.WriteLine($"live: {account.Name} enters {request.TerminalId} ({request.FeatureSource}): {(canWatch ? "playing" : "failed")}");
                if (!canWatch) return new EnterTerminalLiveResult { State = LiveStates.PlayFailed };
                lock (watchers) watchers.GetOrAdd(terminal.Id, _ => new HashSet<string>()).Add(account.Id);
                return new EnterTerminalLiveResult
                {
                    State = LiveStates.Success, IsMergeChannel = true, TerminalLiveEnabled = true,
                    TerminalUrl = StreamUrl(server, terminal.LiveUrl),
                    TerminalWidth = 1280, TerminalHeight = 720, CameraUrl = string.Empty, LiveProtocol = LiveProtocol.RTMP,
                    TerminalLiveStatus = LiveStates.Success,
                };
            });
            handlers.Register<ExitTerminalLiveRequest>((request, leaf) =>
            {
                var removed = false;
                lock (watchers)
                    if (watchers.TryGetValue(request.TerminalId ?? string.Empty, out var ids)) removed = ids.Remove(request.VisitorId);
                Console.WriteLine($"live: {data.FindById(request.VisitorId)?.Name ?? request.VisitorId} exits {request.TerminalId}{(removed ? "" : " (was not watching)")}");
                return CCR.OK;
            });
        }

        static Message AddTerminal(StartData data, AccountData account, string name, string model, string password,
            OrganizationData organization, string description, string fileToken, bool isLive, bool isRecommendedPoster)
        {
            if (account == null) return CCR.SessionUnauthenticated;
            if (organization == null) return CCR.NotAllowedTarget;
            if (data.Terminals.Any(t => string.Equals(t.Name, name, StringComparison.OrdinalIgnoreCase))) return CCR.TerminalExist;
            var terminal = new TerminalData
            {
                Id = "term-" + Guid.NewGuid().ToString("N").Substring(0, 8), Name = name, Model = model, Password = password,
                OrganizationId = organization.Id, Description = description, FileToken = fileToken, IsRecommendedPoster = isRecommendedPoster,
                UniqueId = "T" + (data.Terminals.Count + 1).ToString("D4"), LiveUrl = isLive ? "rtmp://127.0.0.1/live/" + name : null,
            };
            data.Terminals.Add(terminal);
            account.TerminalIds.Add(terminal.Id);
            Console.WriteLine($"new terminal {terminal.Name} ({terminal.UniqueId}) in {organization.Name} for {account.Name}");
            return new AddTerminalResult { TermianlId = terminal.Id, OrganizationId = organization.Id };
        }

        /// <summary>Whether the account watches the terminal's live video now.</summary>
        public static bool IsWatching(string terminalId, string accountId)
        {
            lock (watchers) return watchers.TryGetValue(terminalId, out var ids) && ids.Contains(accountId);
        }

        internal static IEnumerable<TerminalData> TerminalsOf(StartData data, AccountData account) =>
            data.Terminals.Where(t => account.TerminalIds.Contains(t.Id));

        static TerminalMessage Message(StartData data, TerminalData t, AccountData account)
        {
            var organization = data.Organizations.FirstOrDefault(o => o.Id == t.OrganizationId);
            return new TerminalMessage
            {
                Id = t.Id, Name = t.Name, Description = t.Description, Model = t.Model, SerialNumber = t.UniqueId,
                OrganizationId = t.OrganizationId, OrganizationName = organization?.Name, OrganizationDescription = organization?.Description,
                SupportLive = !string.IsNullOrEmpty(t.LiveUrl), FileToken = t.FileToken ?? string.Empty,
                CreatorUserId = account?.Id ?? string.Empty, IsRecommendedPoster = t.IsRecommendedPoster,
            };
        }

        /// <summary>A plain dark grey picture as a raw frame: width, height, RGBA pixels.</summary>
        internal static readonly byte[] PlainFrame = MakePlainFrame(160, 90);

        static byte[] MakePlainFrame(int width, int height)
        {
            var frame = new byte[8 + width * height * 4];
            BitConverter.GetBytes(width).CopyTo(frame, 0);
            BitConverter.GetBytes(height).CopyTo(frame, 4);
            for (var i = 8; i < frame.Length; i += 4)
                (frame[i], frame[i + 1], frame[i + 2], frame[i + 3]) = ((byte)0x20, (byte)0x20, (byte)0x20, (byte)0xFF);
            return frame;
        }

        // Accepts players and sends each the terminal's picture as raw frames (width, height, RGBA pixels; a small
        // plain frame every two seconds) until it leaves.
        static IPEndPoint StartStreamServer()
        {
            var frame = PlainFrame;
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Task.Run(async () =>
            {
                while (true)
                {
                    var player = await listener.AcceptTcpClientAsync();
                    Console.WriteLine("live stream: a player connects");
                    _ = Task.Run(async () =>
                    {
                        using (player)
                        {
                            var stream = player.GetStream();
                            var left = stream.CopyToAsync(Stream.Null); // ends when the player closes its side
                            try
                            {
                                while (!left.IsCompleted)
                                {
                                    await stream.WriteAsync(frame, 0, frame.Length);
                                    await Task.WhenAny(left, Task.Delay(2000));
                                }
                            }
                            catch (IOException) { }
                        }
                        Console.WriteLine("live stream: a player leaves");
                    });
                }
            });
            return (IPEndPoint)listener.LocalEndpoint;
        }

        static LiveTerminalInfoMessage5 LiveMessage(StartData data, TerminalData t, AccountData account)
        {
            var organization = data.Organizations.FirstOrDefault(o => o.Id == t.OrganizationId);
            return new LiveTerminalInfoMessage5
            {
                Id = t.Id, TerminalName = t.Name, Description = t.Description, TerminalModel = t.Model, UniquedId = t.UniqueId,
                OrganizationId = t.OrganizationId, OrganizationName = organization?.Name, OrganizationDescription = organization?.Description,
                TerminalIsOnline = t.Online, SupportLive = !string.IsNullOrEmpty(t.LiveUrl), TerminalLiveEnabled = !string.IsNullOrEmpty(t.LiveUrl),
                IsMergeChannel = true, FileToken = t.FileToken ?? string.Empty, CreatorUserId = account.Id, IsRecommendedPoster = t.IsRecommendedPoster,
            };
        }
    }
}
