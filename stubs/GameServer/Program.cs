// Runs the stand-in game server on its own: dotnet run --project stubs/GameServer -- [port]
var server = new GameServer.Server(args.Length > 0 ? int.Parse(args[0]) : 5080);
Console.WriteLine($"Game server stand-in on {server.Url}; Ctrl+C stops it.");
Thread.Sleep(Timeout.Infinite);
