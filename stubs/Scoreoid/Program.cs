// Command line host of the Scoreoid stand-in: dotnet run -- [--port N] [--notification "text"]...
using Scoreoid;

int port = 0;
var notifications = new List<string>();
for (int i = 0; i < args.Length; i++)
{
    if (args[i] == "--port" && i + 1 < args.Length && int.TryParse(args[i + 1], out port)) i++;
    else if (args[i] == "--notification" && i + 1 < args.Length) notifications.Add(args[++i]);
    else
    {
        Console.Error.WriteLine("usage: Scoreoid [--port N] [--notification \"text\"]...");
        return 2;
    }
}

using var server = new ScoreoidServer(notifications.ToArray());
Console.WriteLine($"Scoreoid stand-in listening on {server.Start(port)}");

// Run until standard input ends or Ctrl+C.
var stop = new ManualResetEventSlim();
Console.CancelKeyPress += (_, e) => { e.Cancel = true; stop.Set(); };
new Thread(() => { while (Console.In.ReadLine() != null) { } stop.Set(); }) { IsBackground = true }.Start();
stop.Wait();
return 0;
