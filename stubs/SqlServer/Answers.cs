// Stand-in for SQL Server (TDS server on 127.0.0.1) for local runs and tests: answers stored-procedure calls from given answers; no SQL is executed.
// This file: the answer model (in-process or JSON files), the call log entries, and procedure-name lookup.
using System.Text;
using System.Text.Json;

namespace SqlServerStub;

/// <summary>What the stub answers to one procedure call (or to SQL batches, under the name "batch").</summary>
public sealed class StubAnswer
{
    public List<StubResultSet> ResultSets = new();
    public int ReturnValue;
    /// <summary>When above zero, the procedure also reports this many rows changed (what ExecuteNonQuery counts).</summary>
    public int RowsAffected;
    /// <summary>Values for output parameters, keyed "@Name" (the "@" is optional, case-insensitive).</summary>
    public Dictionary<string, object> Outputs = new(StringComparer.OrdinalIgnoreCase);
    /// <summary>When non-zero, the call is answered with a SQL error of this number (severity 16) instead.</summary>
    public int Error;
    public string ErrorMessage;

    public StubAnswer Add(StubResultSet resultSet) { ResultSets.Add(resultSet); return this; }
    public StubAnswer Output(string name, object value) { Outputs[name] = value; return this; }

    internal bool TryGetOutput(string name, out object value)
    {
        string bare = (name ?? "").TrimStart('@');
        foreach (var kv in Outputs)
            if (string.Equals(kv.Key.TrimStart('@'), bare, StringComparison.OrdinalIgnoreCase)) { value = kv.Value; return true; }
        value = null;
        return false;
    }

    /// <summary>Parses the answer-file format: {"resultSets":[{"columns":[{"name","type"}],"rows":[[...]]}],"returnValue":0,"outputs":{"@X":1}}.</summary>
    public static StubAnswer FromJson(string json)
    {
        using var doc = JsonDocument.Parse(json, new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true });
        var root = doc.RootElement;
        var answer = new StubAnswer();
        if (Prop(root, "resultSets") is { ValueKind: JsonValueKind.Array } sets)
            foreach (var set in sets.EnumerateArray())
            {
                var rs = new StubResultSet();
                if (Prop(set, "columns") is { ValueKind: JsonValueKind.Array } cols)
                    foreach (var c in cols.EnumerateArray())
                        rs.Columns.Add(new StubColumn { Name = Prop(c, "name")?.GetString(), Type = Prop(c, "type")?.GetString() });
                if (Prop(set, "rows") is { ValueKind: JsonValueKind.Array } rows)
                    foreach (var row in rows.EnumerateArray())
                        rs.Rows.Add(row.ValueKind == JsonValueKind.Object
                            ? rs.Columns.Select(c => Prop(row, c.Name) is { } v ? ToValue(v) : null).ToArray()
                            : row.EnumerateArray().Select(ToValue).ToArray());
                answer.ResultSets.Add(rs);
            }
        if (Prop(root, "returnValue") is { ValueKind: JsonValueKind.Number } rv) answer.ReturnValue = rv.GetInt32();
        if (Prop(root, "rowsAffected") is { ValueKind: JsonValueKind.Number } ra) answer.RowsAffected = ra.GetInt32();
        if (Prop(root, "outputs") is { ValueKind: JsonValueKind.Object } outs)
            foreach (var p in outs.EnumerateObject()) answer.Outputs[p.Name] = ToValue(p.Value);
        if (Prop(root, "error") is { ValueKind: JsonValueKind.Number } err) answer.Error = err.GetInt32();
        if (Prop(root, "errorMessage") is { ValueKind: JsonValueKind.String } msg) answer.ErrorMessage = msg.GetString();
        return answer;
    }

    static JsonElement? Prop(JsonElement e, string name)
    {
        if (e.ValueKind != JsonValueKind.Object || name == null) return null;
        foreach (var p in e.EnumerateObject())
            if (string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase)) return p.Value;
        return null;
    }

    static object ToValue(JsonElement v) => v.ValueKind switch
    {
        JsonValueKind.Null or JsonValueKind.Undefined => null,
        JsonValueKind.True => true,
        JsonValueKind.False => false,
        JsonValueKind.String => v.GetString(),
        JsonValueKind.Number => v.TryGetInt64(out long l) ? l : v.TryGetDecimal(out decimal d) ? d : v.GetDouble(),
        _ => v.GetRawText(),
    };
}

/// <summary>One result set: columns (name + SQL type name) and rows of values.</summary>
public sealed class StubResultSet
{
    public List<StubColumn> Columns = new();
    public List<object[]> Rows = new();

    /// <summary>Adds a column; type is a SQL type name (bigint, int, smallint, tinyint, bit, nvarchar, varchar, datetime, date,
    /// decimal, float, uniqueidentifier, ...); null infers it from the values.</summary>
    public StubResultSet Column(string name, string type = null) { Columns.Add(new StubColumn { Name = name, Type = type }); return this; }
    public StubResultSet Row(params object[] values) { Rows.Add(values ?? [null]); return this; }
}

public sealed class StubColumn
{
    public string Name;
    public string Type;
}

/// <summary>One request the stub received: a procedure call, or a SQL batch (IsBatch, Text).</summary>
public sealed class StubCall
{
    /// <summary>Normalized procedure name (brackets removed); null for a batch.</summary>
    public string Procedure;
    public bool IsBatch;
    /// <summary>The SQL text of a batch (or of sp_executesql); null for a procedure call.</summary>
    public string Text;
    /// <summary>"@Name" -> .NET value (DBNull.Value for NULL), in the order sent.</summary>
    public Dictionary<string, object> Parameters = new(StringComparer.OrdinalIgnoreCase);
    internal HashSet<string> OutputNames = new(StringComparer.OrdinalIgnoreCase);

    /// <summary>The log line: <c>CALL API.GetFAQTopic @DomainID=1, @Out=NULL (out)</c> or <c>BATCH text</c>.</summary>
    public override string ToString()
    {
        var sb = new StringBuilder(IsBatch ? "BATCH " + Text : "CALL " + Procedure);
        if (Parameters.Count > 0) sb.Append(' ');
        sb.AppendJoin(", ", Parameters.Select(p => $"{p.Key}={TdsType.Format(p.Value)}" + (OutputNames.Contains(p.Key) ? " (out)" : "")));
        return sb.ToString();
    }
}

/// <summary>Looks answers up: in-process answers first, then {folder}/{name}.json.</summary>
internal sealed class AnswerStore(string folder)
{
    readonly Dictionary<string, StubAnswer> _set = new(StringComparer.OrdinalIgnoreCase);

    /// <summary>[API].[GetFAQTopic] -> API.GetFAQTopic.</summary>
    public static string Normalize(string name) => (name ?? "").Replace("[", "").Replace("]", "").Trim();

    static IEnumerable<string> Candidates(string name)
    {
        yield return name;
        if (!name.Contains('.')) yield return "dbo." + name;
        else if (name.StartsWith("dbo.", StringComparison.OrdinalIgnoreCase)) yield return name[4..];
    }

    public void Set(string name, StubAnswer answer)
    {
        lock (_set)
            if (answer == null) _set.Remove(Normalize(name));
            else _set[Normalize(name)] = answer;
    }

    /// <summary>The answer for a normalized name, or null. A broken JSON file throws (the caller answers with an error).</summary>
    public StubAnswer Find(string name)
    {
        lock (_set)
            foreach (var n in Candidates(name))
                if (_set.TryGetValue(n, out var a)) return a;
        if (string.IsNullOrEmpty(folder) || !Directory.Exists(folder)) return null;
        foreach (var n in Candidates(name))
        {
            string path = Path.Combine(folder, n + ".json");
            if (!File.Exists(path))
                path = Directory.EnumerateFiles(folder, "*.json")
                    .FirstOrDefault(f => string.Equals(Path.GetFileNameWithoutExtension(f), n, StringComparison.OrdinalIgnoreCase));
            if (path != null)
            {
                try { return StubAnswer.FromJson(File.ReadAllText(path)); }
                catch (JsonException e) { throw new InvalidDataException($"answer file {path}: {e.Message}"); }
            }
        }
        return null;
    }
}
