/*
 * Stand-in for the PRRO agent: its HTTP API under /api/v1/ on a loopback address, one endpoint for
 * each request the driver makes, plus the receipt pages (text, html, qrcode). Answers are JSON;
 * a broken rule answers 4xx with {"message": "..."}.
 */
using System.Net;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace PrroAgent;

public sealed class AgentServer : IDisposable
{
    private static readonly JsonSerializerOptions Json = new()
    {
        PropertyNameCaseInsensitive = true,
        Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
        Converters = { new JsonStringEnumConverter() },
    };

    private readonly HttpListener listener = new();

    public Agent Agent { get; }

    public AgentServer(int port, string host = "127.0.0.1", string dataDir = "prro-data", bool offline = false)
    {
        Agent = new Agent(dataDir, offline);
        listener.Prefixes.Add($"http://{host}:{port}/");
    }

    public void Start()
    {
        listener.Start();
        Task.Run(Serve);
    }

    public void Dispose() => listener.Close();

    private async Task Serve()
    {
        while (listener.IsListening)
        {
            HttpListenerContext context;
            try
            {
                context = await listener.GetContextAsync();
            }
            catch (Exception)
            {
                return;
            }
            _ = Task.Run(() => Handle(context));
        }
    }

    private record Page(string ContentType, string Body);
    private record Message(string message);

    private void Handle(HttpListenerContext context)
    {
        var status = 200;
        object result;
        try
        {
            var path = context.Request.Url.AbsolutePath.TrimEnd('/');
            if (!path.StartsWith("/api/v1/"))
                throw new AgentException(404, $"Невідомий запит {path}");
            var body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
            lock (Agent)
                result = Route(context.Request.HttpMethod, path["/api/v1/".Length..].Split('/'), body);
        }
        catch (AgentException e)
        {
            (status, result) = (e.Status, new Message(e.Message));
        }
        catch (Exception e)
        {
            (status, result) = (e is JsonException ? 400 : 500, new Message(e.Message));
        }
        var page = result as Page ?? new Page("application/json", JsonSerializer.Serialize(result, Json));
        var bytes = Encoding.UTF8.GetBytes(page.Body ?? "");
        context.Response.StatusCode = status;
        context.Response.ContentType = page.ContentType + "; charset=utf-8";
        context.Response.OutputStream.Write(bytes);
        context.Response.Close();
    }

    private object Route(string method, string[] path, string body) => (method, path) switch
    {
        ("GET", ["kasa"]) => Agent.Kasa,
        ("GET", ["status"]) => Agent.Status(),
        ("POST", ["cashier", "signin"]) => Agent.SignIn(Read<SignInRequest>(body).Cashier),
        ("PUT", ["printer"]) => Agent.SetPrinter(Read<PrinterSetting>(body)),
        ("DELETE", ["printer"]) => Agent.SetPrinter(null),
        ("GET", ["shift"]) => Agent.Shift,
        ("POST", ["shift"]) => Agent.OpenShift(),
        ("POST", ["shift", "close"]) => Agent.CloseShift(),
        ("GET", ["shift", "info"]) => Agent.Shift.Info,
        ("POST", ["receipts", "sell"]) => Agent.Sell(Read<Receipt>(body)),
        ("POST", ["receipts", "service"]) => Agent.Service(Read<ServiceRequest>(body).Sum),
        ("POST", ["receipts", "withdrawal"]) => Agent.Withdrawal(Read<Receipt>(body)),
        ("POST", ["documents", "nonfiscal"]) => Agent.NonFiscal(Read<NonFiscalRequest>(body)),
        ("POST", ["reports", "x"]) => Agent.XReport(),
        ("POST", ["reports", "periodic"]) => Agent.PeriodicReport(Read<PeriodicRequest>(body)),
        ("GET", ["receipts", "last"]) => Agent.LastReceipt ?? throw new AgentException(404, "Чеків ще немає"),
        ("GET", ["receipts", var id]) => Agent.Find(id),
        ("GET", ["receipts", var id, "text"]) => new Page("text/plain", Agent.Find(id).Text),
        ("GET", ["receipts", var id, "html"]) => new Page("text/html", $"<html><body><pre>{WebUtility.HtmlEncode(Agent.Find(id).Text)}</pre></body></html>"),
        ("GET", ["receipts", var id, "qrcode"]) => new Page("text/plain", Agent.Find(id).QRTaxUrl),
        ("POST", ["receipts", var id, "copy"]) => Agent.Copy(id),
        ("POST", ["receipts", var id, "email"]) => Agent.Email(id, Read<EmailRequest>(body).Email),
        _ => throw new AgentException(404, $"Невідомий запит {method} /api/v1/{string.Join('/', path)}"),
    };

    private static T Read<T>(string body) where T : new() =>
        string.IsNullOrWhiteSpace(body) ? new T() : JsonSerializer.Deserialize<T>(body, Json);
}
