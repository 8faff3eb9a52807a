// The program's start on this machine, standing in for iOS (src/Program.cs and AppDelegate.cs):
// it starts the services stand-in on 127.0.0.1, points the app at it, registers the platform
// parts, builds the real app and runs it as text. It reads commands, one a line, until quit.
using ObleVel.Host;
using ObleVel.Server;

string dataFolder = Environment.GetEnvironmentVariable("LORMEVIA_DATA") ?? Path.Combine(Path.GetTempPath(), "lormevia");
await using var server = await StandInServer.StartAsync(Path.Combine(dataFolder, "server"));
Environment.SetEnvironmentVariable("LORMEVIA_SERVER", server.Url);
Console.WriteLine($"[host] services stand-in at {server.Url}; data in {dataFolder}");

var host = AppHost.Start(Path.Combine(dataFolder, "device"), Console.Out);
var screen = new Screen(host);
screen.Input("show");

string line;
while (!host.QuitRequested && (line = Console.ReadLine()) != null)
{
    if (line.Trim() == "quit" && !host.HasPendingDialog)
        break;
    screen.Input(line);
}
if (host.QuitRequested)
    Console.WriteLine("[host] the app quit");
