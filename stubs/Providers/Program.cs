// Stand-in for the message providers behind Galravia.Communication's CommunicationService (their HTTP APIs and an SMTP server) on 127.0.0.1: keeps every request and mail it is sent.
// Usage: dotnet run --project stubs/Providers -- [--http-port 5131] [--smtp-port 5132] [--dir FOLDER]   (runs until killed)
namespace ProvidersStub;

internal static class Program
{
    static int Main(string[] args)
    {
        int httpPort = 5131, smtpPort = 5132;
        string folder = null;
        for (int i = 0; i < args.Length; i++)
        {
            string next = i + 1 < args.Length ? args[i + 1] : null;
            switch (args[i])
            {
                case "--http-port" when int.TryParse(next, out httpPort): i++; break;
                case "--smtp-port" when int.TryParse(next, out smtpPort): i++; break;
                case "--dir" when next != null: folder = Path.GetFullPath(next); i++; break;
                default:
                    Console.Error.WriteLine("usage: ProvidersStub [--http-port N] [--smtp-port N] [--dir FOLDER]   (port 0 = any free port)");
                    return 2;
            }
        }

        using var server = new ProvidersStubServer(httpPort, smtpPort) { Folder = folder };
        server.Start();
        Console.WriteLine($"providers (HTTP) on {server.HttpUrl}; SMTP on 127.0.0.1:{server.SmtpPort}; kept in {folder ?? "(memory only)"}");

        var stop = new ManualResetEventSlim();
        Console.CancelKeyPress += (_, e) => { e.Cancel = true; stop.Set(); };
        AppDomain.CurrentDomain.ProcessExit += (_, _) => stop.Set();
        server.Stopping.Register(stop.Set);
        stop.Wait();
        return 0;
    }
}
