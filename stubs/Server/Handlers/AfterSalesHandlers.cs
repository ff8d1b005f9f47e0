// stubs/Server — stand-in for the vCloud server: after-sales service (the terminals a service or sales account looks
// after, with their software versions and remarks, from Handlers/aftersales.json) and remote management of them
// (connect, disconnect, remote control commands), answered from the terminals' state in StartData.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.Client;
using Alsaren.vCloud.Protocol.Messages.Client.AfterSales;
using Newtonsoft.Json;

namespace Alsaren.vCloud.Stubs.Server.Handlers
{
    public static class AfterSalesHandlers
    {
        /// <summary>Terminal id → the account connected to it for remote management.</summary>
        public static ConcurrentDictionary<string, string> Connected { get; } = new ConcurrentDictionary<string, string>();

        public static void Register(StandInServer server, StartData data)
        {
            var salesUsers = JsonConvert.DeserializeObject<AfterSalesData>(
                File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Handlers", "aftersales.json"))).SalesUsers;
            var handlers = server.Handlers;
            handlers.Register<FindTerminalsBySalesUserRequest3>((request, leaf) =>
            {
                var account = data.FindById(request.UserId) ?? LoginHandlers.AccountOf(data, request);
                if (account == null) return CCR.SessionUnauthenticated;
                var served = salesUsers.FirstOrDefault(u => u.AccountId == account.Id)?.Terminals ?? new List<SalesTerminal>();
                return new FindTerminalsBySalesUserResult3
                {
                    EntityMessages = served.Select(s => (s, t: data.Terminals.FirstOrDefault(t => t.Id == s.TerminalId))).Where(p => p.t != null)
                        .Select(p => new TerminalMessage3
                        {
                            Id = p.t.Id, Name = p.t.Name, Description = p.t.Description, Model = p.t.Model, SerialNumber = p.t.UniqueId,
                            TerminalState = p.t.Online ? TerminalAfterSalesState.Online : TerminalAfterSalesState.Offline,
                            OrganizationDescription = data.Organizations.FirstOrDefault(o => o.Id == p.t.OrganizationId)?.Description,
                            SoftwareVersion = p.s.SoftwareVersion, Capability = string.Empty, RemarkInfo = p.s.Remark,
                        }).ToList(),
                };
            });
            handlers.Register<ConnectRequest>((request, leaf) =>
            {
                var account = LoginHandlers.AccountOf(data, request);
                if (account == null) return CCR.SessionUnauthenticated;
                var terminal = data.Terminals.FirstOrDefault(t => t.Id == request.TerminalId);
                if (terminal == null || !terminal.Online) return CCR.HaveNotReadyTerminal;
                var holder = Connected.GetOrAdd(terminal.Id, account.Id);
                Console.WriteLine($"remote: {account.Name} connects to {terminal.Id}: {(holder == account.Id ? "connected" : "busy")}");
                if (holder != account.Id) return CCR.TerminalBusy;
                // The terminal's side: once the reply is out, it reports the connection made.
                System.Threading.Tasks.Task.Delay(300).ContinueWith(_ => server.Push(leaf, new ProcessNotification
                {
                    SenderId = terminal.Id, RunTaskType = TaskType.Connect, RunTaskStatus = TaskStatus.Finished,
                    Detail = DetailType.Connected, Percent = 100, FileToken = string.Empty,
                }));
                return CCR.OK;
            });
            handlers.Register<DisconnectRequest>((request, leaf) =>
            {
                var account = LoginHandlers.AccountOf(data, request);
                var removed = account != null && Connected.TryRemove(new KeyValuePair<string, string>(request.TerminalId ?? string.Empty, account.Id));
                Console.WriteLine($"remote: {account?.Name} disconnects from {request.TerminalId}{(removed ? "" : " (was not connected)")}");
                return CCR.OK;
            });
            handlers.Register<RemoteControlRequest>((request, leaf) =>
            {
                var account = LoginHandlers.AccountOf(data, request);
                if (account == null) return CCR.SessionUnauthenticated;
                var ids = request.TerminalIds ?? new List<string>();
                if (ids.Count == 0) return CCR.NoTerminalsProvider;
                if (ids.Any(id => !Connected.TryGetValue(id, out var holder) || holder != account.Id)) return CCR.HaveNotReadyTerminal;
                Console.WriteLine($"remote: {account.Name} controls {string.Join(",", ids)}: {Encoding.UTF8.GetString(request.Parameters ?? new byte[0])}");
                return CCR.OK;
            });
            // A remote maintenance script run on a connected terminal (the remote control page's commands).
            handlers.Register<RunScriptRequest>((request, leaf) =>
            {
                var account = LoginHandlers.AccountOf(data, request);
                if (account == null) return CCR.SessionUnauthenticated;
                if (!Connected.TryGetValue(request.TerminalId ?? string.Empty, out var holder) || holder != account.Id) return CCR.HaveNotReadyTerminal;
                var parameters = string.Join(" ", (request.Parameters ?? Enumerable.Empty<AdditionParameterMessage>()).Select(p => p.ParameterName + "=" + p.ParameterValue));
                Console.WriteLine($"remote: {account.Name} runs {request.RemoteMaintenanceType} on {request.TerminalId} {parameters}".TrimEnd());
                return CCR.OK;
            });
            handlers.Register<RemoteControlCompleteRequest>((request, leaf) =>
            {
                Console.WriteLine($"remote: control of {request.TerminalId} complete");
                return CCR.OK;
            });
        }

        class AfterSalesData
        {
            public List<SalesUser> SalesUsers { get; set; } = new List<SalesUser>();
        }

        class SalesUser
        {
            public string AccountId { get; set; }
            public List<SalesTerminal> Terminals { get; set; } = new List<SalesTerminal>();
        }

        class SalesTerminal
        {
            public string TerminalId { get; set; }
            public string SoftwareVersion { get; set; }
            public TerminalRemarkMessage Remark { get; set; }
        }
    }
}
