using System.Net;
using System.Net.Sockets;
using System.Text.Json;
using LorvoNia.FiscalDriver;
using PrroAgent;
using Xunit;

// The driver's configuration is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Lorvonia.Tests;

/// <summary>
/// An agent stand-in started in-process on a free port, with its documents in a temporary folder.
/// </summary>
public sealed class TestAgent : IDisposable
{
    public readonly int Port = FreePort();
    public readonly string Data = Directory.CreateTempSubdirectory("prro-").FullName;
    public readonly AgentServer Server;
    private readonly List<string> instances = new();

    public TestAgent(string host = "127.0.0.1", bool offline = false, bool printer = true)
    {
        Server = new AgentServer(Port, host, Data, offline);
        Server.Start();
        if (printer)
            State.SetPrinter(new PrinterSetting { Type = "escpos", Name = "POS-80" });
    }

    public Agent State => Server.Agent;

    public string PortText => Port.ToString();

    /// <summary>Texts of the printed documents whose file names hold the kind, in print order.</summary>
    public string[] Printed(string kind = "")
    {
        var dir = Path.Combine(Data, "printed");
        return Directory.Exists(dir)
            ? Directory.GetFiles(dir).Order().Where(f => Path.GetFileName(f).Contains(kind)).Select(File.ReadAllText).ToArray()
            : [];
    }

    public string[] Outbox() =>
        Directory.Exists(Path.Combine(Data, "outbox")) ? Directory.GetFiles(Path.Combine(Data, "outbox")).Select(Path.GetFileName).ToArray() : [];

    /// <summary>
    /// An instance folder beside the driver's own one, whose com-server/config.json points at this agent.
    /// </summary>
    public string AddInstance()
    {
        var root = Path.GetDirectoryName(Path.GetDirectoryName(AppContext.BaseDirectory.TrimEnd('/')));
        var dir = Path.Combine(root, $"instance-{Port}");
        Directory.CreateDirectory(Path.Combine(dir, "com-server"));
        File.WriteAllText(Path.Combine(dir, "com-server", "config.json"),
            JsonSerializer.Serialize(new { Provider = new { Url = $"http://127.0.0.1:{Port}" }, Driver = new { Payments = new[] { "Готівка", "Картка" } } }));
        instances.Add(dir);
        return dir;
    }

    public BelsaViaFiscalPrinter Printer()
    {
        var printer = new BelsaViaFiscalPrinter();
        Assert.True(printer.openPort(PortText, 0));
        return printer;
    }

    public CSFPDriver Ics()
    {
        AddInstance();
        var driver = new CSFPDriver();
        Assert.True(driver.InitFromCustomPortEx(PortText));
        return driver;
    }

    public void Dispose()
    {
        Server.Dispose();
        foreach (var dir in instances.Append(Data).Where(Directory.Exists))
            Directory.Delete(dir, true);
    }

    private static int FreePort()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }
}
