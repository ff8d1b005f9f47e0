// stubs/Server — stand-in for the vCloud server: the account's ultrasound terminals (assign one by its unique code,
// find, rename/recover, remove) and their live video (enter and exit a terminal's live stream), from StartData.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.Acquisition;
using Alsaren.vCloud.Protocol.Messages.Client;
using Alsaren.vCloud.Protocol.Messages.Client.AssignTermianl;
using Alsaren.vCloud.Protocol.Messages.Client.AssignTerminal;
using Alsaren.vCloud.Protocol.Messages.Client.Live;

namespace Alsaren.vCloud.Stubs.Server.Handlers
{
    public static class TerminalHandlers
    {
        /// <summary>Terminal id → account ids watching its live video now.</summary>
        static readonly ConcurrentDictionary<string, HashSet<string>> watchers = new ConcurrentDictionary<string, HashSet<string>>();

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
                    State = LiveStates.Success, IsMergeChannel = true, TerminalUrl = terminal.LiveUrl, TerminalLiveEnabled = true,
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
