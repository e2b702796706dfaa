// Stand-in for the OpenAI assistants API and the assistant service on 127.0.0.1: the assistant answers with the user's own message.
// OpenAI (under / or /v1): POST threads, POST threads/{id}/messages, POST threads/{id}/runs (stream: server-sent events).
// Assistant service: POST /api/Message/SendMessage {assistantId, sessionId, message}, the session being a thread.
using System.Collections.Concurrent;
using System.Net;
using System.Text;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Hosting.Server;
using Microsoft.AspNetCore.Hosting.Server.Features;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace OpenAIStub;

/// <summary>One message of a thread.</summary>
public sealed record StubMessage(string Id, string Role, string Content);

/// <summary>One request as received: method, path (after the optional /v1), bearer key and body.</summary>
public sealed record StubRequest(string Method, string Path, string ApiKey, string Body);

/// <summary>An HTTP server on 127.0.0.1 keeping threads in memory; runs and the assistant service answer with the
/// thread's last user message, a run streaming it word by word as thread.message.delta events.</summary>
public sealed class OpenAIStubServer : IDisposable
{
    readonly int _requestedPort;
    readonly ConcurrentDictionary<string, List<StubMessage>> _threads = new();
    readonly List<StubRequest> _requests = new();
    WebApplication _app;

    /// <param name="port">TCP port on 127.0.0.1; 0 picks any free port.</param>
    public OpenAIStubServer(int port = 0) => _requestedPort = port;

    public int Port { get; private set; }

    /// <summary>http://127.0.0.1:{Port}; the OpenAI API answers under it and under {BaseUrl}/v1.</summary>
    public string BaseUrl => $"http://127.0.0.1:{Port}";

    /// <summary>Where each request's log line goes (Console.Out by default; null for none).</summary>
    public TextWriter Log { get; set; } = Console.Out;

    /// <summary>The requests received so far, oldest first.</summary>
    public IReadOnlyList<StubRequest> Requests { get { lock (_requests) return _requests.ToList(); } }

    /// <summary>The messages of a thread, oldest first (null for an unknown thread).</summary>
    public IReadOnlyList<StubMessage> Messages(string threadId)
    {
        if (threadId == null || !_threads.TryGetValue(threadId, out var messages)) return null;
        lock (messages) return messages.ToList();
    }

    public int ThreadCount => _threads.Count;

    /// <summary>Starts listening on 127.0.0.1 and returns once the port is open.</summary>
    public void Start()
    {
        if (_app != null) return;
        var builder = WebApplication.CreateSlimBuilder();
        builder.Logging.ClearProviders();
        builder.Services.AddSingleton<IHostLifetime, NoSignals>();
        builder.WebHost.UseKestrel(o => o.Listen(IPAddress.Loopback, _requestedPort));
        _app = builder.Build();
        _app.Use(Normalize);
        _app.UseRouting();
        _app.MapPost("/threads", CreateThread);
        _app.MapPost("/threads/{threadId}/messages", AddMessage);
        _app.MapPost("/threads/{threadId}/runs", Run);
        _app.MapPost("/api/Message/SendMessage", SendMessage);
        try { _app.StartAsync().GetAwaiter().GetResult(); }
        catch { (_app as IDisposable)?.Dispose(); _app = null; throw; }
        string address = _app.Services.GetRequiredService<IServer>().Features.Get<IServerAddressesFeature>().Addresses.First();
        Port = new Uri(address).Port;
    }

    public void Dispose()
    {
        _app?.StopAsync().GetAwaiter().GetResult();
        (_app as IDisposable)?.Dispose();
        _app = null;
    }

    /// <summary>Folds repeated slashes and an optional /v1 prefix, logs the request and asks for a bearer key.</summary>
    async Task Normalize(HttpContext context, Func<Task> next)
    {
        string path = Regex.Replace(context.Request.Path.Value ?? "/", "/{2,}", "/");
        if (path.StartsWith("/v1/", StringComparison.Ordinal)) path = path[3..];
        context.Request.Path = path;

        context.Request.EnableBuffering();
        string body = await new StreamReader(context.Request.Body, Encoding.UTF8, leaveOpen: true).ReadToEndAsync();
        context.Request.Body.Position = 0;
        string auth = context.Request.Headers.Authorization.ToString();
        string key = auth.StartsWith("Bearer ", StringComparison.Ordinal) ? auth[7..].Trim() : null;
        lock (_requests) _requests.Add(new StubRequest(context.Request.Method, path, key, body));
        Log?.WriteLine($"{context.Request.Method} {path} {body}");

        if (string.IsNullOrEmpty(key))
        {
            await Error(401, "You didn't provide an API key (Authorization: Bearer ...).").ExecuteAsync(context);
            return;
        }
        await next();
    }

    IResult CreateThread()
    {
        string id = NewId("thread");
        _threads[id] = new List<StubMessage>();
        return Results.Json(new JsonObject { ["id"] = id, ["object"] = "thread", ["created_at"] = Now(), ["metadata"] = new JsonObject() });
    }

    async Task<IResult> AddMessage(string threadId, HttpContext context)
    {
        if (!_threads.TryGetValue(threadId, out var messages)) return Error(404, $"No thread found with id '{threadId}'.");
        JsonNode body = await ReadJson(context);
        string role = body?["role"]?.ToString();
        string content = body?["content"]?.ToString();
        if (role != "user" && role != "assistant") return Error(400, "'role' must be 'user' or 'assistant'.");
        if (string.IsNullOrEmpty(content)) return Error(400, "'content' is required.");
        StubMessage message = Add(messages, role, content);
        return Results.Json(MessageJson(message, threadId));
    }

    /// <summary>A streamed run: the assistant's reply (the last user message) goes out in words as
    /// thread.message.delta events, then the run completes and "data: [DONE]" ends the stream.</summary>
    async Task Run(string threadId, HttpContext context)
    {
        if (!_threads.TryGetValue(threadId, out var messages))
        {
            await Error(404, $"No thread found with id '{threadId}'.").ExecuteAsync(context);
            return;
        }
        JsonNode body = await ReadJson(context);
        string assistantId = body?["assistant_id"]?.ToString();
        if (string.IsNullOrEmpty(assistantId))
        {
            await Error(400, "'assistant_id' is required.").ExecuteAsync(context);
            return;
        }
        if (body?["stream"]?.GetValue<bool>() != true)
        {
            await Error(400, "This stand-in runs with 'stream': true only.").ExecuteAsync(context);
            return;
        }

        string reply = Reply(messages);
        string runId = NewId("run");
        StubMessage answer = Add(messages, "assistant", reply);
        JsonObject run(string status) => new JsonObject { ["id"] = runId, ["object"] = "thread.run", ["thread_id"] = threadId, ["assistant_id"] = assistantId, ["status"] = status };

        context.Response.ContentType = "text/event-stream";
        await Event(context, "thread.run.created", run("queued"));
        await Event(context, "thread.run.in_progress", run("in_progress"));
        await Event(context, "thread.message.created", MessageJson(answer with { Content = "" }, threadId));
        foreach (string word in Regex.Split(reply, @"(?<=\s)").Where(w => w.Length > 0))
        {
            await Event(context, "thread.message.delta", new JsonObject
            {
                ["id"] = answer.Id,
                ["object"] = "thread.message.delta",
                ["delta"] = new JsonObject { ["content"] = new JsonArray(new JsonObject { ["index"] = 0, ["type"] = "text", ["text"] = new JsonObject { ["value"] = word } }) },
            });
        }
        await Event(context, "thread.message.completed", MessageJson(answer, threadId));
        await Event(context, "thread.run.completed", run("completed"));
        await context.Response.WriteAsync("event: done\ndata: [DONE]\n\n");
    }

    /// <summary>The assistant service: the message joins the session's thread and the reply comes back at once.</summary>
    async Task<IResult> SendMessage(HttpRequest request)
    {
        JsonNode body = await ReadJson(request.HttpContext);
        string sessionId = body?["sessionId"]?.ToString();
        string message = body?["message"]?.ToString();
        if (string.IsNullOrEmpty(message)) return Error(400, "'message' is required.");
        if (sessionId == null || !_threads.TryGetValue(sessionId, out var messages)) return Error(404, $"No session found with id '{sessionId}'.");
        Add(messages, "user", message);
        string reply = Reply(messages);
        Add(messages, "assistant", reply);
        return Results.Json(new JsonObject { ["sessionId"] = sessionId, ["assistantId"] = body?["assistantId"]?.ToString(), ["message"] = reply });
    }

    static string Reply(List<StubMessage> messages)
    {
        lock (messages) return messages.LastOrDefault(m => m.Role == "user")?.Content ?? "";
    }

    static StubMessage Add(List<StubMessage> messages, string role, string content)
    {
        StubMessage message = new StubMessage(NewId("msg"), role, content);
        lock (messages) messages.Add(message);
        return message;
    }

    static JsonObject MessageJson(StubMessage message, string threadId) => new JsonObject
    {
        ["id"] = message.Id,
        ["object"] = "thread.message",
        ["created_at"] = Now(),
        ["thread_id"] = threadId,
        ["role"] = message.Role,
        ["content"] = new JsonArray(new JsonObject { ["type"] = "text", ["text"] = new JsonObject { ["value"] = message.Content, ["annotations"] = new JsonArray() } }),
    };

    static async Task Event(HttpContext context, string name, JsonNode data)
    {
        await context.Response.WriteAsync($"event: {name}\ndata: {data.ToJsonString()}\n\n");
        await context.Response.Body.FlushAsync();
    }

    static async Task<JsonNode> ReadJson(HttpContext context)
    {
        string text = await new StreamReader(context.Request.Body).ReadToEndAsync();
        try { return string.IsNullOrWhiteSpace(text) ? null : JsonNode.Parse(text); }
        catch { return null; }
    }

    static IResult Error(int status, string message) =>
        Results.Json(new JsonObject { ["error"] = new JsonObject { ["message"] = message, ["type"] = "invalid_request_error" } }, statusCode: status);

    static string NewId(string prefix) => prefix + "_" + Guid.NewGuid().ToString("N")[..24];

    static long Now() => DateTimeOffset.UtcNow.ToUnixTimeSeconds();
}

/// <summary>Leaves Ctrl+C and SIGTERM to the process (the program, or the tests' host), not to this server.</summary>
sealed class NoSignals : IHostLifetime
{
    public Task WaitForStartAsync(CancellationToken cancellationToken) => Task.CompletedTask;
    public Task StopAsync(CancellationToken cancellationToken) => Task.CompletedTask;
}
