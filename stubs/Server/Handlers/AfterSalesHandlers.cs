// stubs/Server — stand-in for the vCloud server: after-sales service (the terminals a service or sales account looks
// after, with their software versions and remarks, from Handlers/aftersales.json) and remote management of them
// (connect, disconnect, remote control commands), answered from the terminals' state in StartData. The server also
// plays the terminal's part in remote control: its scanning panel (probes and applications, imaging modes, harmonic,
// depth, freeze; from aftersales.json) changes by the scripts run on it, and the terminal reports the panel back.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales;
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
                var panel = salesUsers.SelectMany(u => u.Terminals).FirstOrDefault(s => s.TerminalId == request.TerminalId)?.Panel;
                var report = panel == null ? null : Run(request.TerminalId, panel, request.RemoteMaintenanceType,
                    (request.Parameters ?? Enumerable.Empty<AdditionParameterMessage>()).ToDictionary(p => p.ParameterName, p => p.ParameterValue));
                if (report != null)
                    System.Threading.Tasks.Task.Delay(100).ContinueWith(_ => server.Push(leaf, report));
                return CCR.OK;
            });
            handlers.Register<RemoteControlCompleteRequest>((request, leaf) =>
            {
                Console.WriteLine($"remote: control of {request.TerminalId} complete");
                return CCR.OK;
            });
        }

        // A script run on the terminal's panel; the report the terminal sends back (null for scripts it has no panel part in).
        static Message Run(string terminalId, Panel panel, RemoteMaintenanceType type, Dictionary<string, string> parameters)
        {
            parameters.TryGetValue("Path", out var path);
            parameters.TryGetValue("Args", out var argument);
            lock (panel)
            {
                if (type == RemoteMaintenanceType.ExecuteProbeApplication)
                {
                    var probe = panel.Probes.FirstOrDefault(p => p.Name == (path == "Probe" ? argument : panel.Probe));
                    if (path == "Probe" && probe != null)
                    {
                        panel.Probe = probe.Name;
                        panel.Application = probe.Applications.FirstOrDefault();
                    }
                    if (path == "Application" && probe != null && probe.Applications.Contains(argument))
                        panel.Application = argument;
                    Console.WriteLine($"terminal {terminalId}: probe {panel.Probe}, application {panel.Application}");
                    return new UpdateProbeApplicationNotification
                    {
                        TerminalId = terminalId, Failed = false, Content = Xml(new ProbeApplicationInfo
                        {
                            ActiveProbe = panel.Probe, ActiveApplication = panel.Application,
                            Probes = panel.Probes.Select(p => new ProbeInfo
                            {
                                Name = p.Name, Applications = p.Applications,
                                ApplicationInfos = p.Applications.Select(a => new ApplicationSettingInfo { Id = a, Name = a }).ToList(),
                            }).ToList(),
                        }),
                    };
                }
                if (type != RemoteMaintenanceType.ExecuteApis)
                    return null;
                // The key pressed (the path's last part) and its step: a mode key selects its mode, Freeze toggles,
                // Harmonic and Depth move by the step; a frozen panel takes no key but Freeze.
                var key = path?.Split('\\').Last();
                var step = int.TryParse(argument, out var n) && n != int.MaxValue ? n : 0;
                if (key == "Freeze")
                    panel.Frozen = !panel.Frozen;
                else if (!panel.Frozen && key == "Harmonic")
                    panel.Harmonic = Math.Clamp(panel.Harmonic + step, 1, 5);
                else if (!panel.Frozen && key == "Depth")
                    panel.Depth = Math.Clamp(panel.Depth + step, 2, 30);
                else if (!panel.Frozen && panel.Modes.Contains(key))
                    panel.Mode = key;
                Console.WriteLine($"terminal {terminalId}: mode {panel.Mode}, harmonic {panel.Harmonic}, depth {panel.Depth} cm{(panel.Frozen ? ", frozen" : "")}");
                return new UpdateApiNotification { TerminalId = terminalId, Failed = false, ApiContent = Xml(Api(panel)) };
            }
        }

        // The panel's command tree as the terminal reports it: the keyboard's keys, and the touch screen's modes.
        static ApiInfo Api(Panel panel)
        {
            ApiInfo Node(string parent, string name, string values, string display, bool canExecute) => new ApiInfo
            {
                ParentDescription = parent, Description = name, ValuesMapString = values, DisplayValue = display,
                CanExecute = canExecute, Children = new List<ApiInfo>(),
            };
            var live = !panel.Frozen;
            var keyboard = Node(string.Empty, "Keyboard", null, null, true);
            keyboard.Children.Add(Node("Keyboard", "Harmonic", "Increase:1;Decrease:-1", panel.Harmonic.ToString(), live));
            keyboard.Children.Add(Node("Keyboard", "Depth", "Increase:1;Decrease:-1", panel.Depth + " cm", live));
            keyboard.Children.AddRange(panel.Modes.Select(m => Node("Keyboard", m, "Toggle:0", m == panel.Mode ? "Checked" : string.Empty, live)));
            keyboard.Children.Add(Node("Keyboard", "Freeze", "Toggle:0", panel.Frozen ? "Checked" : string.Empty, true));
            var touchScreen = Node(string.Empty, "Touch Screen", null, null, true);
            foreach (var mode in panel.Modes)
            {
                // A mode's own parameters: its image's auto-optimise key.
                var node = Node("Touch Screen", mode, "Toggle:0", mode == panel.Mode ? "Checked" : string.Empty, live);
                node.Children.Add(Node(mode, "Auto", "Click:0", string.Empty, live));
                touchScreen.Children.Add(node);
            }
            var root = Node(string.Empty, "Root", null, null, true);
            root.Children.Add(keyboard);
            root.Children.Add(touchScreen);
            return root;
        }

        static string Xml<T>(T value)
        {
            using (var writer = new StringWriter())
            {
                new XmlSerializer(typeof(T)).Serialize(writer, value);
                return writer.ToString();
            }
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
            public Panel Panel { get; set; }
        }

        class Panel
        {
            public List<PanelProbe> Probes { get; set; } = new List<PanelProbe>();
            public string Probe { get; set; }
            public string Application { get; set; }
            public List<string> Modes { get; set; } = new List<string>();
            public string Mode { get; set; }
            public int Harmonic { get; set; }
            public int Depth { get; set; }
            public bool Frozen { get; set; }
        }

        class PanelProbe
        {
            public string Name { get; set; }
            public List<string> Applications { get; set; } = new List<string>();
        }
    }
}
