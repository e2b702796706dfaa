// Stand-in for SQL Server (TDS server on 127.0.0.1) for local runs and tests: answers stored-procedure calls from given answers; no SQL is executed.
// Usage: dotnet run --project stubs/SqlServer -- [--port 14330] [--answers path/to/folder]   (runs until killed)
namespace SqlServerStub;

internal static class Program
{
    static int Main(string[] args)
    {
        int port = 14330;
        string answers = null;
        for (int i = 0; i < args.Length; i++)
        {
            string next = i + 1 < args.Length ? args[i + 1] : null;
            switch (args[i])
            {
                case "--port" when int.TryParse(next, out port): i++; break;
                case "--answers" when next != null: answers = Path.GetFullPath(next); i++; break;
                default:
                    Console.Error.WriteLine("usage: SqlServerStub [--port N] [--answers FOLDER]   (port 0 = any free port)");
                    return 2;
            }
        }

        using var server = new SqlServerStubServer(answers, port);
        server.Start();
        Console.WriteLine($"listening on 127.0.0.1:{server.Port}");
        Console.WriteLine($"answers: {answers ?? "(none)"}; connection string: {server.ConnectionString}");

        var stop = new ManualResetEventSlim();
        Console.CancelKeyPress += (_, e) => { e.Cancel = true; stop.Set(); };
        AppDomain.CurrentDomain.ProcessExit += (_, _) => stop.Set();
        stop.Wait();
        return 0;
    }
}
