// stubs/Server — stand-in for the vCloud server (a host these machines lack). Usage: Server [port] [data file]
// (default 9000, Handlers/start-data.json); listens on 127.0.0.1 until standard input closes or Ctrl+C.
using System;
using System.Threading;
using Alsaren.vCloud.Stubs.Server;
using Alsaren.vCloud.Stubs.Server.Handlers;

var port = args.Length > 0 ? int.Parse(args[0]) : 9000;
using var server = new StandInServer();
server.Start(port);
using var portal = Alsaren.vCloud.Stubs.Server.Portal.PortalServer.Start(System.IO.Path.Combine(AppContext.BaseDirectory, "Portal", "portal.json"));
Console.WriteLine($"vCloud stand-in server listening on 127.0.0.1:{server.Port}");
var data = StartData.Load(args.Length > 1 ? args[1] : System.IO.Path.Combine(AppContext.BaseDirectory, "Handlers", "start-data.json"));
using var storage = new StorageServer(server.Port + 1, System.IO.Path.Combine(AppContext.BaseDirectory, "storage"));
LoginHandlers.Register(server, data, storage.Url);
server.MessageArrived += (sender, e) => Console.WriteLine($"unanswered request {e.Message.Tag}");
var stop = new ManualResetEventSlim();
Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stop.Set(); };
new Thread(() => { while (Console.ReadLine() != null) { } stop.Set(); }) { IsBackground = true }.Start();
stop.Wait();
