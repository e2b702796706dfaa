// Stand-in for the OpenAI assistants API and the assistant service on 127.0.0.1: the assistant answers with the user's own message.
// Usage: dotnet run --project stubs/OpenAI -- [--port 5090]   (runs until killed; port 0 = any free port)
namespace OpenAIStub;

internal static class Program
{
    static int Main(string[] args)
    {
        int port = 5090;
        if (args.Length > 0 && !(args.Length == 2 && args[0] == "--port" && int.TryParse(args[1], out port)))
        {
            Console.Error.WriteLine("usage: OpenAIStub [--port N]   (port 0 = any free port)");
            return 2;
        }

        using var server = new OpenAIStubServer(port);
        server.Start();
        Console.WriteLine($"listening on {server.BaseUrl} (OpenAIBaseUrl {server.BaseUrl}/v1, AssistantServiceUrl {server.BaseUrl})");

        var stop = new ManualResetEventSlim();
        Console.CancelKeyPress += (_, e) => { e.Cancel = true; stop.Set(); };
        AppDomain.CurrentDomain.ProcessExit += (_, _) => stop.Set();
        stop.Wait();
        return 0;
    }
}
