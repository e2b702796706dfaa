// Stand-in for the message providers behind Galravia.Communication's CommunicationService (their HTTP APIs and an SMTP server) on 127.0.0.1: keeps every request and mail it is sent.
// This file: an HTTP listener that keeps each request it is sent (any path) and a minimal SMTP server that keeps each mail.
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Hosting.Server;
using Microsoft.AspNetCore.Hosting.Server.Features;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace ProvidersStub;

/// <summary>One request a provider was sent.</summary>
public sealed class ProviderRequest
{
    public int Id;
    public string Method;
    /// <summary>The path of the endpoint, e.g. /v3/mg.example/messages.</summary>
    public string Path;
    public Dictionary<string, string> Headers = new(StringComparer.OrdinalIgnoreCase);
    public string ContentType;
    public string Body;
    /// <summary>The fields of a form body (application/x-www-form-urlencoded); empty otherwise.</summary>
    public Dictionary<string, string> Form = new(StringComparer.OrdinalIgnoreCase);

    /// <summary>The body as JSON; a body that is not JSON (a form post) as a JSON string of its text.</summary>
    public JsonElement Json
    {
        get
        {
            try { return JsonDocument.Parse(Body).RootElement; }
            catch (JsonException) { return JsonSerializer.SerializeToElement(Body); }
        }
    }
}

/// <summary>One mail the SMTP server took.</summary>
public sealed class SmtpMessage
{
    public int Id;
    public string Username;
    public string Password;
    /// <summary>MAIL FROM address.</summary>
    public string Sender;
    /// <summary>RCPT TO addresses (To, Cc and Bcc alike), in order.</summary>
    public List<string> Recipients = new();
    /// <summary>The message as sent after DATA (headers and MIME body), dot-stuffing undone.</summary>
    public string Data;
}

public sealed class ProvidersStubServer : IDisposable
{
    readonly int _httpPort, _smtpPort;
    readonly List<ProviderRequest> _requests = new();
    readonly List<SmtpMessage> _messages = new();
    readonly CancellationTokenSource _stop = new();
    WebApplication _http;
    TcpListener _smtp;
    int _next;

    /// <param name="httpPort">HTTP port; 0 = any free port.</param>
    /// <param name="smtpPort">SMTP port; 0 = any free port.</param>
    public ProvidersStubServer(int httpPort = 0, int smtpPort = 0)
    {
        _httpPort = httpPort;
        _smtpPort = smtpPort;
    }

    /// <summary>When set, each request and mail is also written there as a file (N.http.json, N.eml).</summary>
    public string Folder { get; set; }
    public TextWriter Log { get; set; } = Console.Out;
    public string HttpUrl { get; private set; }
    public int SmtpPort { get; private set; }

    /// <summary>Cancelled when the listener is asked to stop (Ctrl+C, SIGTERM).</summary>
    public CancellationToken Stopping => _http.Lifetime.ApplicationStopping;

    public IReadOnlyList<ProviderRequest> Requests { get { lock (_requests) return _requests.ToArray(); } }
    public IReadOnlyList<SmtpMessage> Messages { get { lock (_messages) return _messages.ToArray(); } }

    public void Clear()
    {
        lock (_requests) _requests.Clear();
        lock (_messages) _messages.Clear();
    }

    public void Start()
    {
        if (Folder != null) Directory.CreateDirectory(Folder);
        var builder = WebApplication.CreateSlimBuilder();
        builder.Logging.ClearProviders();
        builder.WebHost.UseKestrel(o => o.Listen(IPAddress.Loopback, _httpPort));
        _http = builder.Build();
        _http.Run(TakeRequest);
        _http.StartAsync().GetAwaiter().GetResult();
        HttpUrl = _http.Services.GetRequiredService<IServer>().Features.Get<IServerAddressesFeature>().Addresses.First();

        _smtp = new TcpListener(IPAddress.Loopback, _smtpPort);
        _smtp.Start();
        SmtpPort = ((IPEndPoint)_smtp.LocalEndpoint).Port;
        _ = Task.Run(AcceptSmtp);
    }

    async Task TakeRequest(HttpContext context)
    {
        var request = new ProviderRequest
        {
            Id = Interlocked.Increment(ref _next),
            Method = context.Request.Method,
            Path = context.Request.Path.Value + context.Request.QueryString.Value,
            ContentType = context.Request.ContentType,
            Body = await new StreamReader(context.Request.Body, Encoding.UTF8).ReadToEndAsync(),
        };
        foreach (var header in context.Request.Headers) request.Headers[header.Key] = header.Value.ToString();
        if (request.ContentType?.StartsWith("application/x-www-form-urlencoded") == true)
            foreach (var pair in request.Body.Split('&', StringSplitOptions.RemoveEmptyEntries))
            {
                string[] kv = pair.Split('=', 2);
                request.Form[WebUtility.UrlDecode(kv[0])] = kv.Length > 1 ? WebUtility.UrlDecode(kv[1]) : "";
            }
        lock (_requests) _requests.Add(request);
        Log?.WriteLine($"HTTP #{request.Id} {request.Method} {request.Path} {request.Body}");
        if (Folder != null) File.WriteAllText(System.IO.Path.Combine(Folder, $"{request.Id}.http.json"), JsonSerializer.Serialize(request, new JsonSerializerOptions { IncludeFields = true, WriteIndented = true }));
        // Every request gets 200 with the same small JSON body, whatever its path, method, headers
        // or key. A real provider would answer in its own shape and reject a bad key, so a caller
        // of this stub never sees a provider's error.
        context.Response.ContentType = "application/json";
        await context.Response.WriteAsync(JsonSerializer.Serialize(new { id = request.Id.ToString(), status = "queued" }));
    }

    async Task AcceptSmtp()
    {
        while (!_stop.IsCancellationRequested)
        {
            TcpClient client;
            try { client = await _smtp.AcceptTcpClientAsync(_stop.Token); }
            catch { return; }
            _ = Task.Run(() => Session(client));
        }
    }

    /// <summary>One SMTP session: EHLO/HELO, AUTH PLAIN/LOGIN, MAIL, RCPT, DATA, RSET, NOOP, QUIT.</summary>
    async Task Session(TcpClient client)
    {
        using (client)
        {
            try
            {
                var stream = client.GetStream();
                var reader = new StreamReader(stream, Encoding.UTF8);
                var writer = new StreamWriter(stream, new UTF8Encoding(false)) { NewLine = "\r\n", AutoFlush = true };
                async Task<string> Ask(string prompt) { await writer.WriteLineAsync(prompt); return await reader.ReadLineAsync(); }
                static string Decode(string text) => Encoding.UTF8.GetString(Convert.FromBase64String(text.Trim()));
                static string Address(string arg) { int a = arg.IndexOf('<'), b = arg.IndexOf('>'); return a >= 0 && b > a ? arg[(a + 1)..b] : arg.Trim(); }

                var message = new SmtpMessage();
                string user = null, password = null;
                await writer.WriteLineAsync("220 127.0.0.1 providers stand-in ESMTP");
                string line;
                while ((line = await reader.ReadLineAsync()) != null)
                {
                    string verb = line.Split(' ')[0].ToUpperInvariant();
                    string arg = line.Length > verb.Length ? line[(verb.Length + 1)..] : "";
                    switch (verb)
                    {
                        case "EHLO":
                            await writer.WriteLineAsync("250-127.0.0.1\r\n250-AUTH PLAIN LOGIN\r\n250 8BITMIME");
                            break;
                        case "HELO":
                            await writer.WriteLineAsync("250 127.0.0.1");
                            break;
                        // Every AUTH succeeds and its credentials are only kept on the mail,
                        // unlike a real SMTP server, which checks the user and password and
                        // answers 535 when they are wrong. Either mechanism is taken: PLAIN
                        // decodes its base64 to the null-separated fields and uses the second and
                        // third as user and password, while LOGIN asks for each in turn.
                        case "AUTH":
                            string[] parts = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                            if (parts[0].Equals("PLAIN", StringComparison.OrdinalIgnoreCase))
                            {
                                string[] plain = Decode(parts.Length > 1 ? parts[1] : await Ask("334 ")).Split('\0');
                                (user, password) = (plain[1], plain[2]);
                            }
                            else
                            {
                                user = Decode(parts.Length > 1 ? parts[1] : await Ask("334 VXNlcm5hbWU6"));
                                password = Decode(await Ask("334 UGFzc3dvcmQ6"));
                            }
                            await writer.WriteLineAsync("235 2.7.0 Authentication successful");
                            break;
                        // MAIL, RCPT and DATA are taken in any order and without AUTH, unlike a
                        // server following the SMTP standard, which answers 503 to a command out
                        // of sequence. Here a RCPT or DATA before any MAIL lands on the empty
                        // message that the session starts with.
                        case "MAIL":
                            message = new SmtpMessage { Username = user, Password = password, Sender = Address(arg[(arg.IndexOf(':') + 1)..]) };
                            await writer.WriteLineAsync("250 2.1.0 Ok");
                            break;
                        case "RCPT":
                            message.Recipients.Add(Address(arg[(arg.IndexOf(':') + 1)..]));
                            await writer.WriteLineAsync("250 2.1.5 Ok");
                            break;
                        case "DATA":
                            await writer.WriteLineAsync("354 End data with <CR><LF>.<CR><LF>");
                            var data = new StringBuilder();
                            while ((line = await reader.ReadLineAsync()) != null && line != ".")
                                data.Append(line.StartsWith("..") ? line[1..] : line).Append("\r\n");
                            message.Data = data.ToString();
                            message.Id = Interlocked.Increment(ref _next);
                            lock (_messages) _messages.Add(message);
                            Log?.WriteLine($"SMTP #{message.Id} from {message.Sender} to {string.Join(",", message.Recipients)} ({message.Data.Length} chars)");
                            if (Folder != null) File.WriteAllText(System.IO.Path.Combine(Folder, $"{message.Id}.eml"), message.Data);
                            await writer.WriteLineAsync($"250 2.0.0 Ok: queued as {message.Id}");
                            message = new SmtpMessage { Username = user, Password = password };
                            break;
                        case "RSET":
                            message = new SmtpMessage { Username = user, Password = password };
                            await writer.WriteLineAsync("250 2.0.0 Ok");
                            break;
                        case "NOOP":
                            await writer.WriteLineAsync("250 2.0.0 Ok");
                            break;
                        case "QUIT":
                            await writer.WriteLineAsync("221 2.0.0 Bye");
                            return;
                        default:
                            await writer.WriteLineAsync("502 5.5.2 Command not recognized");
                            break;
                    }
                }
            }
            catch (Exception ex) when (ex is IOException or SocketException or ObjectDisposedException)
            {
            }
        }
    }

    public void Dispose()
    {
        _stop.Cancel();
        _smtp?.Stop();
        _http?.StopAsync().GetAwaiter().GetResult();
        _http?.DisposeAsync().AsTask().GetAwaiter().GetResult();
    }
}
