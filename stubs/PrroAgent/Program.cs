/*
 * Stand-in for the PRRO agent: starts the agent's HTTP server from the command line.
 *   dotnet run --project stubs/PrroAgent -- --port 13000 [--host 127.0.0.1] [--data DIR] [--offline]
 */
using PrroAgent;

var port = 13000;
var host = "127.0.0.1";
var data = "prro-data";
var offline = false;
for (var i = 0; i < args.Length; i++)
{
    switch (args[i])
    {
        case "--port": port = int.Parse(args[++i]); break;
        case "--host": host = args[++i]; break;
        case "--data": data = args[++i]; break;
        case "--offline": offline = true; break;
        default: Console.Error.WriteLine($"unknown option {args[i]}"); return 2;
    }
}

using var server = new AgentServer(port, host, data, offline);
server.Start();
Console.WriteLine($"PRRO agent stand-in on http://{host}:{port}/api/v1/, documents in {Path.GetFullPath(data)}{(offline ? ", offline" : "")}");
await Task.Delay(Timeout.Infinite);
return 0;
