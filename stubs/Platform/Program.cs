// Starts the platform stand-in on 127.0.0.1: dotnet run --project stubs/Platform -- <port>
var (app, url) = Platform.Platform.Start(args.Length > 0 ? int.Parse(args[0]) : 5080);
Console.WriteLine($"Platform stand-in listening on {url}");
app.WaitForShutdown();
