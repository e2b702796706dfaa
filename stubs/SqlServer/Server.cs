// Stand-in for SQL Server (TDS server on 127.0.0.1) for local runs and tests: answers stored-procedure calls from given answers; no SQL is executed.
// This file: the listener (public API) and one TDS session per connection: pre-login, login, RPC, SQL batch, transactions, attention.
using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace SqlServerStub;

/// <summary>A TDS server on 127.0.0.1 that Microsoft.Data.SqlClient connects to (no TLS) and that answers
/// stored-procedure calls from given answers, logging every call.</summary>
public sealed class SqlServerStubServer : IDisposable
{
    readonly AnswerStore _answers;
    readonly int _requestedPort;
    readonly List<StubCall> _calls = new();
    readonly ConcurrentDictionary<Socket, bool> _sockets = new();
    readonly CancellationTokenSource _cts = new();
    TcpListener _listener;
    int _nextSpid = 51;

    /// <param name="answersFolder">Folder of {procedure}.json answer files (may be null).</param>
    /// <param name="port">TCP port on 127.0.0.1; 0 picks any free port.</param>
    public SqlServerStubServer(string answersFolder = null, int port = 0)
    {
        _answers = new AnswerStore(answersFolder);
        _requestedPort = port;
    }

    /// <summary>Where each call's log line goes (Console.Out by default; null for none).</summary>
    public TextWriter Log { get; set; } = Console.Out;

    public int Port { get; private set; }

    public string ConnectionString =>
        $"Server=127.0.0.1,{Port};Database=stub;User ID=sa;Password=x;Encrypt=False;TrustServerCertificate=True";

    /// <summary>Starts listening on 127.0.0.1 and returns at once.</summary>
    public void Start()
    {
        if (_listener != null) return;
        _listener = new TcpListener(IPAddress.Loopback, _requestedPort);
        _listener.Start();
        Port = ((IPEndPoint)_listener.LocalEndpoint).Port;
        _ = AcceptLoopAsync();
    }

    async Task AcceptLoopAsync()
    {
        while (!_cts.IsCancellationRequested)
        {
            Socket socket;
            try { socket = await _listener.AcceptSocketAsync(_cts.Token); }
            catch { break; }
            socket.NoDelay = true;
            _sockets[socket] = true;
            var session = new TdsSession(this, socket, Interlocked.Increment(ref _nextSpid));
            _ = Task.Run(async () =>
            {
                try { await session.RunAsync(_cts.Token); }
                finally { _sockets.TryRemove(socket, out _); socket.Dispose(); }
            });
        }
    }

    /// <summary>Sets (or with null removes) the in-process answer for a procedure, or for "batch"; these win over the folder.</summary>
    public void SetAnswer(string procedure, StubAnswer answer) => _answers.Set(procedure, answer);

    /// <summary>The calls received so far, in order (a snapshot).</summary>
    public IReadOnlyList<StubCall> Calls { get { lock (_calls) return _calls.ToArray(); } }

    public void ClearCalls() { lock (_calls) _calls.Clear(); }

    internal StubAnswer FindAnswer(string name) => _answers.Find(name);

    internal void Record(StubCall call)
    {
        lock (_calls)
        {
            _calls.Add(call);
            try { Log?.WriteLine(call.ToString()); } catch (ObjectDisposedException) { }
        }
    }

    internal void Warn(string text)
    {
        try { Console.Error.WriteLine("SqlServerStub: " + text); } catch (ObjectDisposedException) { }
    }

    public void Dispose()
    {
        if (_cts.IsCancellationRequested) return;
        _cts.Cancel();
        try { _listener?.Stop(); } catch (SocketException) { }
        foreach (var s in _sockets.Keys) { try { s.Dispose(); } catch (ObjectDisposedException) { } }
    }
}

/// <summary>One client connection: reads TDS messages (joining packets up to EOM) and answers each one.</summary>
internal sealed class TdsSession(SqlServerStubServer server, Socket socket, int spid)
{
    const byte PreLogin = 0x12, Login7 = 0x10, SqlBatch = 0x01, Rpc = 0x03, Attention = 0x06, TransactionManager = 0x0E;
    static long s_nextTransaction;

    readonly NetworkStream _stream = new(socket, ownsSocket: false);
    int _packetSize = 4096, _negotiatedPacketSize = 4096;
    byte _packetId;
    long _transaction;

    public async Task RunAsync(CancellationToken ct)
    {
        try
        {
            while (!ct.IsCancellationRequested)
            {
                var (type, payload) = await ReadMessageAsync(ct);
                if (payload == null) return;
                TdsWriter response;
                try { response = Handle(type, payload); }
                catch (Exception e) when (e is not OperationCanceledException)
                {
                    server.Warn($"could not answer a request of type {type}: {e.Message}");
                    response = NewWriter();
                    Tds.Message(response, true, 50000, 1, 16, "SqlServerStub: " + e.Message);
                    Tds.Done(response, Tds.DoneToken, Tds.DoneError, 0, 0);
                }
                await SendAsync(response, ct);
                if (type == Login7) _packetSize = _negotiatedPacketSize;
            }
        }
        catch (Exception e) when (e is IOException or SocketException or ObjectDisposedException or OperationCanceledException or EndOfStreamException) { }
    }

    /// <summary>Reads packets up to the one with the EOM bit; (0, null) when the client has gone.</summary>
    async Task<(byte Type, byte[] Payload)> ReadMessageAsync(CancellationToken ct)
    {
        var header = new byte[8];
        var body = new MemoryStream();
        while (true)
        {
            if (await _stream.ReadAtLeastAsync(header, 8, throwOnEndOfStream: false, ct) < 8) return (0, null);
            int length = (header[2] << 8) | header[3];
            if (length < 8) throw new IOException("bad TDS packet length");
            var data = new byte[length - 8];
            await _stream.ReadExactlyAsync(data, ct);
            body.Write(data);
            if ((header[1] & 0x01) == 0) continue;            // not the last packet yet
            if ((header[1] & 0x02) != 0) { body.SetLength(0); continue; } // IGNORE: the client dropped this message
            return (header[0], body.ToArray());              // RESETCONNECTION (0x08/0x10) needs nothing here
        }
    }

    async Task SendAsync(TdsWriter response, CancellationToken ct)
    {
        byte[] payload = response.ToArray();
        int max = _packetSize - 8, offset = 0, nextBreak = 0;
        var output = new MemoryStream(payload.Length + (payload.Length / max + 1 + response.PacketBreaks.Count) * 8);
        do
        {
            int n = Math.Min(max, payload.Length - offset);
            while (nextBreak < response.PacketBreaks.Count && response.PacketBreaks[nextBreak] <= offset) nextBreak++;
            if (nextBreak < response.PacketBreaks.Count) n = Math.Min(n, response.PacketBreaks[nextBreak] - offset);
            bool last = offset + n >= payload.Length;
            output.Write([0x04, (byte)(last ? 1 : 0), (byte)((n + 8) >> 8), (byte)(n + 8), (byte)(spid >> 8), (byte)spid, ++_packetId, 0]);
            output.Write(payload, offset, n);
            offset += n;
        } while (offset < payload.Length);
        await _stream.WriteAsync(output.ToArray(), ct);
    }

    TdsWriter NewWriter() => new(_packetSize - 8);

    TdsWriter Handle(byte type, byte[] payload) => type switch
    {
        PreLogin => PreLoginResponse(),
        Login7 => LoginResponse(payload),
        SqlBatch => BatchResponse(payload),
        Rpc => RpcResponse(payload),
        TransactionManager => TransactionResponse(payload),
        Attention => Done(Tds.DoneAttn),
        _ => throw new NotSupportedException($"TDS message type {type} is not supported"),
    };

    TdsWriter Done(int status)
    {
        var w = NewWriter();
        Tds.Done(w, Tds.DoneToken, status, 0, 0);
        return w;
    }

    // ---- pre-login and login ----

    TdsWriter PreLoginResponse()
    {
        // Options (token, offset, length; big-endian) then data: VERSION 16.0.4000, ENCRYPTION = NOT_SUP, INSTOPT ok, THREADID none, MARS off.
        byte[] data = [16, 0, 0x0F, 0xA0, 0, 0, /*encryption*/ 2, /*instopt*/ 0, /*mars*/ 0];
        (byte Token, int Offset, int Length)[] options = [(0, 0, 6), (1, 6, 1), (2, 7, 1), (3, 8, 0), (4, 8, 1)];
        int start = options.Length * 5 + 1;
        var w = NewWriter();
        foreach (var (token, offset, length) in options)
            w.Bytes([token, (byte)((start + offset) >> 8), (byte)(start + offset), (byte)(length >> 8), (byte)length]);
        w.U8(0xFF);
        w.Bytes(data);
        return w;
    }

    TdsWriter LoginResponse(byte[] p)
    {
        // LOGIN7: any user and password are accepted; only the packet size and database are read.
        int requested = p.Length >= 12 ? BitConverter.ToInt32(p, 8) : 0;
        _negotiatedPacketSize = requested <= 0 ? 4096 : Math.Clamp(requested, 512, 32767);
        string database = "master";
        if (p.Length >= 72)
        {
            int ib = BitConverter.ToUInt16(p, 68), cch = BitConverter.ToUInt16(p, 70);
            if (cch > 0 && ib + cch * 2 <= p.Length) database = Encoding.Unicode.GetString(p, ib, cch * 2);
        }
        var w = NewWriter();
        Tds.EnvChange(w, 1, database, "master");
        Tds.Message(w, false, 5701, 2, 0, $"Changed database context to '{database}'.");
        Tds.EnvChange(w, 7, TdsType.DefaultCollation, []);
        Tds.EnvChange(w, 2, "us_english", "");
        Tds.LoginAck(w);
        Tds.EnvChange(w, 4, _negotiatedPacketSize.ToString(), "4096");
        Tds.Done(w, Tds.DoneToken, 0, 0, 0);
        return w;
    }

    // ---- requests ----

    sealed class Param
    {
        public string Name;
        public bool IsOutput;
        public TdsType Type;
        public object Value;
    }

    TdsWriter BatchResponse(byte[] p)
    {
        var r = new TdsReader(p);
        r.SkipAllHeaders();
        string text = Encoding.Unicode.GetString(p, r.Position, p.Length - r.Position);
        server.Record(new StubCall { IsBatch = true, Text = text });
        var w = NewWriter();
        // Unlike SQL Server, the stub never runs the batch text. Every batch gets the result sets
        // of the answer named "batch". With no such answer it gets a single DONE with a row count
        // of 0, whatever the statement says.
        var answer = server.FindAnswer("batch");
        if (answer is { Error: not 0 })
        {
            Tds.Message(w, true, answer.Error, 1, 16, answer.ErrorMessage ?? $"Error {answer.Error}.");
            Tds.Done(w, Tds.DoneToken, Tds.DoneError, 0, 0);
            return w;
        }
        var sets = answer?.ResultSets.Where(s => s.Columns.Count > 0).ToList() ?? [];
        for (int i = 0; i < sets.Count; i++)
        {
            int rows = WriteResultSet(w, sets[i]);
            Tds.Done(w, Tds.DoneToken, Tds.DoneCount | (i < sets.Count - 1 ? Tds.DoneMore : 0), Tds.CmdSelect, rows);
        }
        if (sets.Count == 0) Tds.Done(w, Tds.DoneToken, Tds.DoneCount, 0, 0);
        return w;
    }

    TdsWriter RpcResponse(byte[] p)
    {
        var r = new TdsReader(p);
        r.SkipAllHeaders();
        var w = NewWriter();
        while (!r.End)
        {
            ushort nameLength = r.U16();
            int procId = 0;
            string name = nameLength == 0xFFFF ? ProcIdName(procId = r.U16()) : r.Unicode(nameLength);
            r.U16(); // option flags
            var ps = new List<Param>();
            while (!r.End && r.Peek() is not (0xFF or 0xFE or 0x80))
            {
                var prm = new Param { Name = r.BVarChar() };
                prm.IsOutput = (r.U8() & 0x01) != 0;
                prm.Type = TdsType.Read(r);
                prm.Value = prm.Type.ReadValue(r);
                ps.Add(prm);
            }
            if (!r.End) r.U8(); // batch separator: another RPC follows
            AnswerRpc(w, name, procId, ps, more: !r.End);
        }
        return w;
    }

    static string ProcIdName(int id) => id switch
    {
        1 => "sp_cursor", 2 => "sp_cursoropen", 3 => "sp_cursorprepare", 4 => "sp_cursorexecute", 5 => "sp_cursorprepexec",
        6 => "sp_cursorunprepare", 7 => "sp_cursorfetch", 8 => "sp_cursoroption", 9 => "sp_cursorclose", 10 => "sp_executesql",
        11 => "sp_prepare", 12 => "sp_execute", 13 => "sp_prepexec", 14 => "sp_prepexecrpc", 15 => "sp_unprepare", _ => $"sp_{id}",
    };

    void AnswerRpc(TdsWriter w, string nameAsSent, int procId, List<Param> ps, bool more)
    {
        // sp_executesql (CommandType.Text with parameters) counts as a batch: Text = @stmt, answered from "batch".
        bool isSql = procId == 10 || nameAsSent.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase);
        var call = new StubCall { IsBatch = isSql };
        if (isSql) call.Text = ps.Count > 0 ? ps[0].Value as string : "";
        else call.Procedure = AnswerStore.Normalize(nameAsSent);
        for (int i = isSql ? Math.Min(2, ps.Count) : 0; i < ps.Count; i++)
        {
            string key = ps[i].Name.Length > 0 ? ps[i].Name : "@" + i;
            call.Parameters[key] = ps[i].Value;
            if (ps[i].IsOutput) call.OutputNames.Add(key);
        }
        server.Record(call);

        int moreFlag = more ? Tds.DoneMore : 0;
        var answer = server.FindAnswer(isSql ? "batch" : call.Procedure);
        if (answer == null && !isSql)
        {
            Tds.Message(w, true, 2812, 62, 16, $"Could not find stored procedure '{nameAsSent}'.");
            Tds.Done(w, Tds.DoneProcToken, Tds.DoneError | moreFlag, Tds.CmdExecute, 0);
            return;
        }
        // With no "batch" answer, sp_executesql still succeeds with no rows and return status 0,
        // whereas SQL Server would run the @stmt text.
        answer ??= new StubAnswer();
        if (answer.Error != 0)
        {
            Tds.Message(w, true, answer.Error, 1, 16, answer.ErrorMessage ?? $"Error {answer.Error}.", isSql ? "" : call.Procedure);
            Tds.Done(w, Tds.DoneProcToken, Tds.DoneError | moreFlag, Tds.CmdExecute, 0);
            return;
        }
        // Result sets, rows affected, return status and output values all come from the stored
        // answer. SQL Server would produce them by running the procedure body, which never happens
        // here.
        foreach (var set in answer.ResultSets.Where(s => s.Columns.Count > 0))
        {
            int rows = WriteResultSet(w, set);
            Tds.Done(w, Tds.DoneInProcToken, Tds.DoneMore | Tds.DoneCount, Tds.CmdSelect, rows);
        }
        if (answer.RowsAffected > 0)
            Tds.Done(w, Tds.DoneInProcToken, Tds.DoneMore | Tds.DoneCount, Tds.CmdUpdate, answer.RowsAffected);
        Tds.ReturnStatus(w, answer.ReturnValue);
        for (int i = 0; i < ps.Count; i++)
        {
            if (!ps[i].IsOutput) continue;
            var value = answer.TryGetOutput(ps[i].Name, out var given) ? given : ps[i].Value; // unset: the value sent (NULL for Output)
            Tds.ReturnValue(w, i, ps[i].Name, ps[i].Type, value);
        }
        Tds.Done(w, Tds.DoneProcToken, moreFlag, Tds.CmdExecute, 0);
    }

    static int WriteResultSet(TdsWriter w, StubResultSet set)
    {
        var cols = set.Columns.Select((c, i) => (c.Name ?? "", TdsType.ForColumn(c.Type, set.Rows.Select(row => i < row.Length ? row[i] : null)))).ToList();
        Tds.ColMetadata(w, cols);
        foreach (var row in set.Rows)
        {
            w.U8(0xD1); // ROW
            for (int i = 0; i < cols.Count; i++)
            {
                try { cols[i].Item2.WriteValue(w, i < row.Length ? row[i] : null); }
                catch (Exception e) when (e is FormatException or InvalidCastException or OverflowException)
                {
                    throw new InvalidDataException($"column '{cols[i].Item1}': value {TdsType.Format(row[i])} does not fit type '{set.Columns[i].Type}': {e.Message}");
                }
            }
        }
        return set.Rows.Count;
    }

    TdsWriter TransactionResponse(byte[] p)
    {
        var r = new TdsReader(p);
        r.SkipAllHeaders();
        ushort request = r.U16();
        var w = NewWriter();
        byte[] current = BitConverter.GetBytes(_transaction);
        string text;
        switch (request)
        {
            // Transaction requests only change the descriptor sent back in ENVCHANGE and the call
            // log. Unlike SQL Server, nothing is ever committed or rolled back, since no data is
            // kept.
            case 5: // TM_BEGIN_XACT
                _transaction = Interlocked.Increment(ref s_nextTransaction);
                Tds.EnvChange(w, 8, BitConverter.GetBytes(_transaction), []);
                text = "BEGIN TRANSACTION";
                break;
            case 7: // TM_COMMIT_XACT
            // A rollback request always ends the whole transaction and clears the descriptor here,
            // even one naming a savepoint. In SQL Server, rolling back to a savepoint keeps the
            // transaction open. Savepoints from request 9 are only logged.
            case 8: // TM_ROLLBACK_XACT
                Tds.EnvChange(w, (byte)(request == 7 ? 9 : 10), [], current);
                _transaction = 0;
                text = request == 7 ? "COMMIT TRANSACTION" : "ROLLBACK TRANSACTION";
                break;
            case 9: text = "SAVE TRANSACTION"; break;
            default: text = $"TRANSACTION REQUEST {request}"; break;
        }
        server.Record(new StubCall { IsBatch = true, Text = text });
        Tds.Done(w, Tds.DoneToken, 0, 0, 0);
        return w;
    }
}
