// stubs/Host — the start: does an Android head's part on this machine, then shows the app on the text screen and
// reads the person's commands from standard input (tap N, type N text, back, show, quit).
// Usage: Stubs.Host vcloud|mobile [--data DIR] [--portal URL]; mobile also takes `camera FILE` and `gallery FILE`.
using System;
using System.IO;
using System.Linq;
using System.Threading;
using Stubs.Host;
using Stubs.Host.Mobile;
using Stubs.Host.VCloud;

string Option(string name, string fallback)
{
    var i = Array.IndexOf(args, name);
    return i >= 0 && i + 1 < args.Length ? args[i + 1] : fallback;
}

var data = Path.GetFullPath(Option("--data", "data"));
var loop = new UiLoop();
var screen = new TextScreen(loop);
var shown = true; // mobile: the screen shows the app once it is loaded (LoadApplication's moment)
switch (args.FirstOrDefault())
{
    case "vcloud":
        loop.Post(() => VCloudStart.Run(loop, Path.Combine(data, "vcloud"), Option("--portal", null)));
        break;
    case "mobile":
        shown = false;
        MobileStart.Launch(loop, Path.Combine(data, "mobile"), () => shown = true);
        break;
    default:
        Console.Error.WriteLine("usage: Stubs.Host vcloud|mobile [--data DIR] [--portal URL]");
        return 1;
}

// Each command is read once the app has settled (nothing to do for a while), so a list of commands on standard
// input plays like a person who waits for each screen. A clock on the screen (a call's talk time) keeps the app
// busy every second: then the shown screen counts as settled after 8 s.
void Settle()
{
    Thread.Sleep(200);
    var since = System.Diagnostics.Stopwatch.StartNew();
    while (!shown || (loop.Idle < TimeSpan.FromMilliseconds(1200) && since.Elapsed < TimeSpan.FromSeconds(8)))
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
        if (command.StartsWith("wait ") && int.TryParse(command.Substring(5), out var seconds))
            Thread.Sleep(seconds * 1000); // a second phone's pause, for the other phone's step
        else if (command.StartsWith("camera "))
            loop.Post(() => MobileStart.Camera(command.Substring(7).Trim()));
        else if (command.StartsWith("gallery "))
            loop.Post(() => MobileStart.Gallery(command.Substring(8).Trim()));
        else
            loop.Post(() => screen.Execute(command));
        Settle();
    }
    loop.Stop();
}) { IsBackground = true }.Start();

loop.Run(() =>
{
    if (shown && loop.Idle > TimeSpan.FromMilliseconds(300))
        screen.Print();
});
return 0;
