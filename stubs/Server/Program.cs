// stubs/Server — stand-in for the vCloud server (a host these machines lack). Usage: Server [port] (default 9000);
// listens on 127.0.0.1 until standard input closes or Ctrl+C.
using System;
using System.Threading;
using Alsaren.vCloud.Stubs.Server;

var port = args.Length > 0 ? int.Parse(args[0]) : 9000;
using var server = new StandInServer();
server.Start(port);
using var portal = Alsaren.vCloud.Stubs.Server.Portal.PortalServer.Start(System.IO.Path.Combine(AppContext.BaseDirectory, "Portal", "portal.json"));
Console.WriteLine($"vCloud stand-in server listening on 127.0.0.1:{server.Port}");
var stop = new ManualResetEventSlim();
Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stop.Set(); };
new Thread(() => { while (Console.ReadLine() != null) { } stop.Set(); }) { IsBackground = true }.Start();
stop.Wait();
