// stubs/Host — the start: does an Android head's part on this machine, then shows the app on the text screen and
// reads the person's commands from standard input (tap N, type N text, back, show, quit).
// Usage: Stubs.Host vcloud [--data DIR] [--portal URL]
using System;
using System.IO;
using System.Linq;
using System.Threading;
using Stubs.Host;
using Stubs.Host.VCloud;

string Option(string name, string fallback)
{
    var i = Array.IndexOf(args, name);
    return i >= 0 && i + 1 < args.Length ? args[i + 1] : fallback;
}

var data = Path.GetFullPath(Option("--data", "data"));
var loop = new UiLoop();
var screen = new TextScreen(loop);
switch (args.FirstOrDefault())
{
    case "vcloud":
        loop.Post(() => VCloudStart.Run(loop, Path.Combine(data, "vcloud"), Option("--portal", null)));
        break;
    default:
        Console.Error.WriteLine("usage: Stubs.Host vcloud [--data DIR] [--portal URL]");
        return 1;
}

// Each command is read once the app has settled (nothing to do for a while), so a list of commands on standard
// input plays like a person who waits for each screen.
void Settle()
{
    Thread.Sleep(200);
    while (loop.Idle < TimeSpan.FromMilliseconds(1200))
        Thread.Sleep(50);
}

new Thread(() =>
{
    Settle();
    string line;
    while ((line = Console.ReadLine()) != null)
    {
        if (Console.IsInputRedirected)
            Console.WriteLine("> " + line);
        var command = line;
        loop.Post(() => screen.Execute(command));
        Settle();
    }
    loop.Stop();
}) { IsBackground = true }.Start();

loop.Run(() =>
{
    if (loop.Idle > TimeSpan.FromMilliseconds(300))
        screen.Print();
});
return 0;
