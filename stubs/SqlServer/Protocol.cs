// Stand-in for SQL Server (TDS server on 127.0.0.1) for local runs and tests: answers stored-procedure calls from given answers; no SQL is executed.
// This file: TDS byte reading/writing, TYPE_INFO and value encoding, and the response tokens (MS-TDS 7.4).
using System.Buffers.Binary;
using System.Globalization;
using System.Numerics;
using System.Text;

namespace SqlServerStub;

/// <summary>Little-endian reader over one whole TDS message payload.</summary>
internal sealed class TdsReader(byte[] data)
{
    public int Position;
    public bool End => Position >= data.Length;
    public int Length => data.Length;
    public byte Peek() => data[Position];
    public byte U8() => data[Position++];
    public ushort U16() { var v = BinaryPrimitives.ReadUInt16LittleEndian(data.AsSpan(Position)); Position += 2; return v; }
    public uint U32() { var v = BinaryPrimitives.ReadUInt32LittleEndian(data.AsSpan(Position)); Position += 4; return v; }
    public ulong U64() { var v = BinaryPrimitives.ReadUInt64LittleEndian(data.AsSpan(Position)); Position += 8; return v; }
    public byte[] Bytes(int n) { var v = data.AsSpan(Position, n).ToArray(); Position += n; return v; }
    public string Unicode(int chars) { var s = Encoding.Unicode.GetString(data, Position, chars * 2); Position += chars * 2; return s; }
    public string BVarChar() => Unicode(U8());
    public string UsVarChar() => Unicode(U16());
    public byte[] Since(int start) => data[start..Position];

    /// <summary>Skips ALL_HEADERS (TDS 7.2+) at the start of SQL batch, RPC and transaction-manager requests.</summary>
    public void SkipAllHeaders()
    {
        if (data.Length < 4) return;
        uint total = BinaryPrimitives.ReadUInt32LittleEndian(data);
        // ALL_HEADERS is only skipped, never read, so a transaction descriptor sent by the client
        // has no effect here, unlike SQL Server, which uses it to join the request to that
        // transaction.
        if (total >= 4 && total <= data.Length) Position = (int)total;
    }
}

/// <summary>Little-endian writer that builds a response payload (split into packets later).</summary>
internal sealed class TdsWriter(int packetData = 4088)
{
    readonly MemoryStream _m = new();
    /// <summary>Offsets where a new packet must start (so that no PLP chunk straddles two packets).</summary>
    public readonly List<int> PacketBreaks = new();
    public int PacketData => packetData;
    public int Length => (int)_m.Length;

    /// <summary>Bytes left in the current packet once the payload is split (see TdsSession.SendAsync).</summary>
    public int RoomInPacket()
    {
        int start = PacketBreaks.Count > 0 ? PacketBreaks[^1] : 0;
        return packetData - (Length - start) % packetData;
    }

    /// <summary>Ends the current packet here unless at least <paramref name="bytes"/> still fit in it.</summary>
    public void KeepInPacket(int bytes)
    {
        if (RoomInPacket() < bytes && RoomInPacket() < packetData) PacketBreaks.Add(Length);
    }

    public byte[] ToArray() => _m.ToArray();
    public void U8(int v) => _m.WriteByte((byte)v);
    public void U16(int v) { Span<byte> s = stackalloc byte[2]; BinaryPrimitives.WriteUInt16LittleEndian(s, (ushort)v); _m.Write(s); }
    public void I32(int v) { Span<byte> s = stackalloc byte[4]; BinaryPrimitives.WriteInt32LittleEndian(s, v); _m.Write(s); }
    public void U32(uint v) { Span<byte> s = stackalloc byte[4]; BinaryPrimitives.WriteUInt32LittleEndian(s, v); _m.Write(s); }
    public void U64(ulong v) { Span<byte> s = stackalloc byte[8]; BinaryPrimitives.WriteUInt64LittleEndian(s, v); _m.Write(s); }
    public void Bytes(ReadOnlySpan<byte> b) => _m.Write(b);
    public void Unicode(string s) => Bytes(Encoding.Unicode.GetBytes(s));
    public void BVarChar(string s) { s ??= ""; if (s.Length > 255) s = s[..255]; U8(s.Length); Unicode(s); }
    public void UsVarChar(string s) { s ??= ""; U16(s.Length); Unicode(s); }

    /// <summary>Writes a token whose body is prefixed by a USHORT length.</summary>
    public void Token(byte token, Action<TdsWriter> body)
    {
        var inner = new TdsWriter();
        body(inner);
        U8(token);
        U16(inner.Length);
        Bytes(inner.ToArray());
    }
}

/// <summary>A TDS TYPE_INFO (type id, length, precision/scale, collation) with value decoding and encoding.</summary>
internal sealed class TdsType
{
    public const byte IntN = 0x26, BitN = 0x68, FltN = 0x6D, MoneyN = 0x6E, DateTimeN = 0x6F, GuidN = 0x24, DecimalN = 0x6A,
        DateN = 0x28, TimeN = 0x29, DateTime2N = 0x2A, DateTimeOffsetN = 0x2B, NVarChar = 0xE7, BigVarBinary = 0xA5, Tvp = 0xF3;

    enum Kind { Null, Int, Bit, Float, Money, DateTime, Decimal, Guid, Date, Time, DateTime2, DateTimeOffset, NString, AString, Binary, Tvp }

    public byte Id;
    public int Len;
    public byte Precision, Scale;
    public byte[] Collation;
    public byte[] Raw;            // TYPE_INFO bytes exactly as received (echoed for output parameters)
    public string TvpTypeName;
    bool _tvpDefault;

    static readonly DateTime Base1900 = new(1900, 1, 1);
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
    /// <summary>SQL_Latin1_General_CP1_CI_AS.</summary>
    public static readonly byte[] DefaultCollation = [0x09, 0x04, 0xD0, 0x00, 0x34];

    public bool IsPlp => Id == 0xF1 || (Len == 0xFFFF && Id is NVarChar or 0xA7 or BigVarBinary);
    bool HasUShortLen => Id is NVarChar or 0xEF or 0xA7 or 0xAF or BigVarBinary or 0xAD;

    static int FixedLen(byte id) => id switch
    {
        0x1F => 0, 0x30 or 0x32 => 1, 0x34 => 2, 0x38 or 0x3A or 0x3B or 0x7A => 4, 0x3C or 0x3D or 0x3E or 0x7F => 8, _ => -1,
    };

    /// <summary>
    /// Any type id outside this table throws NotSupportedException, so a parameter of a type such
    /// as sql_variant fails the call here, unlike SQL Server, which accepts such types.
    /// </summary>
    static Kind KindOf(byte id) => id switch
    {
        0x1F => Kind.Null,
        0x30 or 0x34 or 0x38 or 0x7F or IntN => Kind.Int,
        0x32 or BitN => Kind.Bit,
        0x3B or 0x3E or FltN => Kind.Float,
        0x3C or 0x7A or MoneyN => Kind.Money,
        0x3A or 0x3D or DateTimeN => Kind.DateTime,
        0x37 or 0x3F or DecimalN or 0x6C => Kind.Decimal,
        GuidN => Kind.Guid, DateN => Kind.Date, TimeN => Kind.Time, DateTime2N => Kind.DateTime2, DateTimeOffsetN => Kind.DateTimeOffset,
        NVarChar or 0xEF or 0xF1 => Kind.NString,
        0xA7 or 0xAF => Kind.AString,
        BigVarBinary or 0xAD => Kind.Binary,
        Tvp => Kind.Tvp,
        _ => throw new NotSupportedException($"TDS data type 0x{id:X2} is not supported by the stub"),
    };

    public static TdsType Read(TdsReader r)
    {
        int start = r.Position;
        var t = new TdsType { Id = r.U8() };
        int fixedLen = FixedLen(t.Id);
        if (fixedLen >= 0) t.Len = fixedLen;
        else switch (t.Id)
        {
            case DateN: t.Len = 3; break;
            case TimeN or DateTime2N or DateTimeOffsetN: t.Scale = r.U8(); break;
            case 0x37 or 0x3F or DecimalN or 0x6C: t.Len = r.U8(); t.Precision = r.U8(); t.Scale = r.U8(); break;
            case NVarChar or 0xEF or 0xA7 or 0xAF: t.Len = r.U16(); t.Collation = r.Bytes(5); break;
            case BigVarBinary or 0xAD: t.Len = r.U16(); break;
            case 0xF1: t.Len = 0xFFFF; if (r.U8() != 0) { r.BVarChar(); r.BVarChar(); r.UsVarChar(); } break;
            case Tvp: t.TvpTypeName = string.Join(".", new[] { r.BVarChar(), r.BVarChar(), r.BVarChar() }.Where(s => s.Length > 0)); break;
            default: KindOf(t.Id); t.Len = r.U8(); break; // INTN, BITN, FLTN, MONEYN, DATETIMN, GUID
        }
        t.Raw = r.Since(start);
        return t;
    }

    public void WriteInfo(TdsWriter w)
    {
        if (Raw != null) { w.Bytes(Raw); return; }
        w.U8(Id);
        switch (Id)
        {
            case DateN: break;
            case TimeN or DateTime2N or DateTimeOffsetN: w.U8(Scale); break;
            case DecimalN: w.U8(Len); w.U8(Precision); w.U8(Scale); break;
            case NVarChar: w.U16(Len); w.Bytes(Collation ?? DefaultCollation); break;
            case BigVarBinary: w.U16(Len); break;
            default: w.U8(Len); break;
        }
    }

    // ---- values ----

    /// <summary>Reads one value (TYPE_VARBYTE) of this type; NULL gives DBNull.Value.</summary>
    public object ReadValue(TdsReader r)
    {
        if (Id == Tvp) return ReadTvp(r);
        byte[] d;
        if (FixedLen(Id) >= 0) d = r.Bytes(Len);
        else if (IsPlp) d = ReadPlp(r);
        else if (HasUShortLen) { int n = r.U16(); d = n == 0xFFFF ? null : r.Bytes(n); }
        else { int n = r.U8(); d = n == 0 ? null : r.Bytes(n); }
        return d == null ? DBNull.Value : Decode(d);
    }

    static byte[] ReadPlp(TdsReader r)
    {
        if (r.U64() == ulong.MaxValue) return null;
        var ms = new MemoryStream();
        for (uint n; (n = r.U32()) != 0;) ms.Write(r.Bytes((int)n));
        return ms.ToArray();
    }

    /// <summary>Table-valued parameter: the rows as a list of object arrays.</summary>
    object ReadTvp(TdsReader r)
    {
        var cols = new List<TdsType>();
        ushort count = r.U16();
        if (count != 0xFFFF)
            for (int i = 0; i < count; i++)
            {
                r.U32();
                ushort flags = r.U16();
                var c = Read(r);
                c._tvpDefault = (flags & 0x0200) != 0;
                r.BVarChar();
                cols.Add(c);
            }
        for (byte tok; (tok = r.U8()) != 0;) r.Position += r.U16() * (tok == 0x10 ? 3 : 2); // ORDER_UNIQUE / COLUMN_ORDERING
        var rows = new List<object[]>();
        while (r.U8() == 0x01) rows.Add(cols.Select(c => c._tvpDefault ? DBNull.Value : c.ReadValue(r)).ToArray());
        return rows;
    }

    object Decode(byte[] d)
    {
        switch (KindOf(Id))
        {
            case Kind.Int: return d.Length switch { 1 => d[0], 2 => BitConverter.ToInt16(d), 4 => BitConverter.ToInt32(d), _ => (object)BitConverter.ToInt64(d) };
            case Kind.Bit: return d[0] != 0;
            case Kind.Float: return d.Length == 4 ? BitConverter.ToSingle(d) : BitConverter.ToDouble(d);
            case Kind.Money: return (d.Length == 4 ? BitConverter.ToInt32(d) : ((long)BitConverter.ToInt32(d, 0) << 32) | BitConverter.ToUInt32(d, 4)) / 10000m;
            case Kind.DateTime:
                return d.Length == 4
                    ? Base1900.AddDays(BitConverter.ToUInt16(d, 0)).AddMinutes(BitConverter.ToUInt16(d, 2))
                    : Base1900.AddDays(BitConverter.ToInt32(d, 0)).AddMilliseconds((int)(BitConverter.ToUInt32(d, 4) / 0.3 + 0.5));
            case Kind.Decimal:
            {
                var m = new byte[16];
                d.AsSpan(1).CopyTo(m);
                if (BitConverter.ToInt32(m, 12) == 0 && Scale <= 28)
                    return new decimal(BitConverter.ToInt32(m, 0), BitConverter.ToInt32(m, 4), BitConverter.ToInt32(m, 8), d[0] == 0, Scale);
                // A decimal whose mantissa needs more than 96 bits, or whose scale is above 28,
                // comes back as a double and may lose digits, whereas SQL Server keeps the exact
                // value for the procedure.
                return (d[0] == 0 ? -1 : 1) * (double)new BigInteger(m, isUnsigned: true) / Math.Pow(10, Scale);
            }
            case Kind.Guid: return new Guid(d);
            case Kind.Date: return DateFrom3(d, 0);
            case Kind.Time: return new TimeSpan(TimeTicks(d, 0, d.Length));
            case Kind.DateTime2: return DateFrom3(d, d.Length - 3).AddTicks(TimeTicks(d, 0, d.Length - 3));
            case Kind.DateTimeOffset:
            {
                var utc = DateFrom3(d, d.Length - 5).AddTicks(TimeTicks(d, 0, d.Length - 5));
                var offset = TimeSpan.FromMinutes(BitConverter.ToInt16(d, d.Length - 2));
                return new DateTimeOffset(utc + offset, offset);
            }
            case Kind.NString: return Encoding.Unicode.GetString(d);
            // Non-Unicode text is read as Latin-1 unless that collation flag is set, whereas SQL
            // Server converts it with the code page of the collation, so characters from other
            // code pages can come out differently.
            case Kind.AString: return (Collation != null && (Collation[3] & 0x04) != 0 ? Encoding.UTF8 : Encoding.Latin1).GetString(d);
            case Kind.Binary: return d;
            default: return DBNull.Value;
        }
    }

    static DateTime DateFrom3(byte[] d, int at) => DateTime.MinValue.AddDays(d[at] | d[at + 1] << 8 | d[at + 2] << 16);

    long TimeTicks(byte[] d, int at, int len)
    {
        long v = 0;
        for (int i = len - 1; i >= 0; i--) v = (v << 8) | d[at + i];
        return v * (long)Math.Pow(10, 7 - Scale);
    }

    /// <summary>Writes one value (TYPE_VARBYTE) of this type, converting the given .NET/JSON value.</summary>
    public void WriteValue(TdsWriter w, object v)
    {
        bool isNull = v == null || v is DBNull;
        if (FixedLen(Id) >= 0) { w.Bytes(isNull ? new byte[Len] : Encode(v)); return; }
        if (IsPlp)
        {
            if (isNull) { w.U64(ulong.MaxValue); return; }
            var b = Encode(v);
            // Each chunk (length + data) is kept inside one packet, as SQL Server does: SqlClient's readers expect it.
            w.U64((ulong)b.Length);
            for (int at = 0, n; at < b.Length; at += n)
            {
                w.KeepInPacket(4 + 2);
                n = Math.Min(b.Length - at, (w.RoomInPacket() - 4) & ~1);
                w.U32((uint)n);
                w.Bytes(b.AsSpan(at, n));
            }
            w.KeepInPacket(4);
            w.U32(0);
        }
        else if (HasUShortLen)
        {
            if (isNull) { w.U16(0xFFFF); return; }
            var b = Encode(v);
            if (b.Length > Len) b = b[..(Len & ~1)];
            w.U16(b.Length);
            w.Bytes(b);
        }
        else
        {
            if (isNull) { w.U8(0); return; }
            var b = Encode(v);
            w.U8(b.Length);
            w.Bytes(b);
        }
    }

    byte[] Encode(object v)
    {
        switch (KindOf(Id))
        {
            case Kind.Int:
                return Len switch
                {
                    1 => [Convert.ToByte(v, Inv)], 2 => BitConverter.GetBytes(Convert.ToInt16(v, Inv)),
                    4 => BitConverter.GetBytes(Convert.ToInt32(v, Inv)), _ => BitConverter.GetBytes(Convert.ToInt64(v, Inv)),
                };
            case Kind.Bit: return [(byte)(ToBool(v) ? 1 : 0)];
            case Kind.Float: return Len == 4 ? BitConverter.GetBytes(Convert.ToSingle(v, Inv)) : BitConverter.GetBytes(Convert.ToDouble(v, Inv));
            case Kind.Money:
            {
                long m = (long)Math.Round(Convert.ToDecimal(v, Inv) * 10000m);
                return Len == 4 ? BitConverter.GetBytes((int)m) : [.. BitConverter.GetBytes((int)(m >> 32)), .. BitConverter.GetBytes((uint)m)];
            }
            case Kind.DateTime:
            {
                var dt = ToDateTime(v);
                if (Len == 4) return [.. BitConverter.GetBytes((ushort)(dt.Date - Base1900).Days), .. BitConverter.GetBytes((ushort)Math.Round(dt.TimeOfDay.TotalMinutes))];
                int days = (dt.Date - Base1900).Days;
                int time = (int)(dt.TimeOfDay.Ticks / (double)TimeSpan.TicksPerMillisecond * 0.3 + 0.5);
                if (time >= 25920000) { days++; time = 0; }
                return [.. BitConverter.GetBytes(days), .. BitConverter.GetBytes(time)];
            }
            case Kind.Decimal: return EncodeDecimal(Convert.ToDecimal(v, Inv));
            case Kind.Guid: return (v is Guid g ? g : Guid.Parse(Convert.ToString(v, Inv))).ToByteArray();
            case Kind.Date: return Date3(ToDateTime(v));
            case Kind.Time: return ScaledTime((v is TimeSpan ts ? ts : TimeSpan.Parse(Convert.ToString(v, Inv), Inv)).Ticks);
            case Kind.DateTime2: { var dt = ToDateTime(v); return [.. ScaledTime(dt.TimeOfDay.Ticks), .. Date3(dt)]; }
            case Kind.DateTimeOffset:
            {
                var o = v is DateTimeOffset x ? x : v is DateTime dt ? new DateTimeOffset(dt, TimeSpan.Zero) : DateTimeOffset.Parse(Convert.ToString(v, Inv), Inv);
                var u = o.UtcDateTime;
                return [.. ScaledTime(u.TimeOfDay.Ticks), .. Date3(u), .. BitConverter.GetBytes((short)o.Offset.TotalMinutes)];
            }
            case Kind.NString: return Encoding.Unicode.GetBytes(ToText(v));
            // Non-Unicode text is always written as Latin-1 and ignores the collation, unlike SQL
            // Server, which encodes it in the collation's code page.
            case Kind.AString: return Encoding.Latin1.GetBytes(ToText(v));
            case Kind.Binary: return v as byte[] ?? Convert.FromBase64String(Convert.ToString(v, Inv));
            default: throw new NotSupportedException($"cannot write a value of TDS type 0x{Id:X2}");
        }
    }

    byte[] EncodeDecimal(decimal value)
    {
        value = Math.Round(value, Math.Min((int)Scale, 28));
        int[] bits = decimal.GetBits(value);
        var mant = new BigInteger((uint)bits[0]) | new BigInteger((uint)bits[1]) << 32 | new BigInteger((uint)bits[2]) << 64;
        int s = (bits[3] >> 16) & 0xFF;
        mant = s <= Scale ? mant * BigInteger.Pow(10, Scale - s) : mant / BigInteger.Pow(10, s - Scale);
        var b = new byte[Len];
        b[0] = (byte)(value < 0 ? 0 : 1);
        mant.TryWriteBytes(b.AsSpan(1), out _, isUnsigned: true);
        return b;
    }

    static byte[] Date3(DateTime dt) { int days = (dt.Date - DateTime.MinValue).Days; return [(byte)days, (byte)(days >> 8), (byte)(days >> 16)]; }

    byte[] ScaledTime(long ticks)
    {
        long v = ticks / (long)Math.Pow(10, 7 - Scale);
        int n = Scale <= 2 ? 3 : Scale <= 4 ? 4 : 5;
        var b = new byte[n];
        for (int i = 0; i < n; i++) b[i] = (byte)(v >> (8 * i));
        return b;
    }

    static bool ToBool(object v) => v is string s ? s.Trim() == "1" || bool.Parse(s) : Convert.ToBoolean(v, Inv);

    static DateTime ToDateTime(object v) => v switch
    {
        DateTime d => d,
        DateTimeOffset o => o.DateTime,
        _ => DateTime.Parse(Convert.ToString(v, Inv), Inv, DateTimeStyles.RoundtripKind),
    };

    static string ToText(object v) => v switch
    {
        string s => s,
        DateTime d => d.ToString("yyyy-MM-ddTHH:mm:ss.fff", Inv),
        bool b => b ? "1" : "0",
        _ => Convert.ToString(v, Inv),
    };

    // ---- column types for result sets ----

    /// <summary>The TDS type used to send a result-set column declared as <paramref name="type"/> (inferred from the values when null).</summary>
    public static TdsType ForColumn(string type, IEnumerable<object> values)
    {
        var present = values.Where(x => x != null && x is not DBNull).ToList();
        string t = (type ?? InferType(present.FirstOrDefault())).Trim().ToLowerInvariant();
        int paren = t.IndexOf('(');
        string name = paren < 0 ? t : t[..paren].Trim();
        string[] args = paren < 0 ? [] : t[(paren + 1)..].TrimEnd(')').Split(',', StringSplitOptions.TrimEntries);
        switch (name)
        {
            case "bigint": return new TdsType { Id = IntN, Len = 8 };
            case "int": case "integer": return new TdsType { Id = IntN, Len = 4 };
            case "smallint": return new TdsType { Id = IntN, Len = 2 };
            case "tinyint": return new TdsType { Id = IntN, Len = 1 };
            case "bit": case "bool": case "boolean": return new TdsType { Id = BitN, Len = 1 };
            case "float": case "double": return new TdsType { Id = FltN, Len = 8 };
            case "real": return new TdsType { Id = FltN, Len = 4 };
            // smalldatetime goes out as an 8-byte datetime, while SQL Server sends smalldatetime
            // as a 4-byte DATETIMN, so clients see datetime in the column metadata.
            case "datetime": case "smalldatetime": return new TdsType { Id = DateTimeN, Len = 8 };
            case "date": return new TdsType { Id = DateN, Len = 3 };
            case "datetime2": return new TdsType { Id = DateTime2N, Scale = 7 };
            case "time": return new TdsType { Id = TimeN, Scale = 7 };
            case "datetimeoffset": return new TdsType { Id = DateTimeOffsetN, Scale = 7 };
            case "uniqueidentifier": case "guid": return new TdsType { Id = GuidN, Len = 16 };
            // money and smallmoney columns go out as decimal(38,4), not as the MONEYN type that
            // SQL Server sends, so metadata and reader type checks differ.
            case "decimal": case "numeric": case "money": case "smallmoney":
            {
                int scale = args.Length > 1 && int.TryParse(args[1], out var sc) ? sc
                    : name.EndsWith("money") ? 4
                    : present.Select(x => { try { return (decimal.GetBits(Convert.ToDecimal(x, Inv))[3] >> 16) & 0xFF; } catch { return 0; } }).DefaultIfEmpty(0).Max();
                return new TdsType { Id = DecimalN, Len = 17, Precision = 38, Scale = (byte)Math.Min(scale, 28) };
            }
            case "varbinary": case "binary": case "image": case "timestamp": case "rowversion":
                return new TdsType { Id = BigVarBinary, Len = present.Any(x => x is byte[] b ? b.Length > 8000 : x.ToString().Length > 10000) ? 0xFFFF : 8000 };
            default: // nvarchar, varchar, char, nchar, text, ntext, sysname, xml, ...
                // varchar, char, text, xml and every other name not matched above are sent as
                // nvarchar, so a client sees nvarchar where SQL Server would report the declared
                // type.
                return new TdsType { Id = NVarChar, Len = present.Any(x => ToText(x).Length > 4000) ? 0xFFFF : 8000, Collation = DefaultCollation };
        }
    }

    static string InferType(object v) => v switch
    {
        long => "bigint", int => "int", short => "smallint", byte => "tinyint", bool => "bit",
        double or float => "float", decimal => "decimal", DateTime => "datetime", DateTimeOffset => "datetimeoffset",
        TimeSpan => "time", Guid => "uniqueidentifier", byte[] => "varbinary", _ => "nvarchar",
    };

    /// <summary>A value as it appears in the call log: <c>1</c>, <c>'text'</c>, <c>NULL</c>.</summary>
    public static string Format(object v) => v switch
    {
        null or DBNull => "NULL",
        string s => "'" + (s.Length > 200 ? s[..200] + $"...({s.Length} chars)" : s).Replace("'", "''") + "'",
        bool b => b ? "1" : "0",
        DateTime d => "'" + d.ToString("yyyy-MM-dd HH:mm:ss.fff", Inv) + "'",
        DateTimeOffset o => "'" + o.ToString("yyyy-MM-dd HH:mm:ss.fffzzz", Inv) + "'",
        Guid g => "'" + g + "'",
        byte[] b => "0x" + Convert.ToHexString(b.AsSpan(0, Math.Min(b.Length, 32))) + (b.Length > 32 ? $"...({b.Length} bytes)" : ""),
        List<object[]> rows => $"<table: {rows.Count} rows>",
        IFormattable f => f.ToString(null, Inv),
        _ => v.ToString(),
    };
}

/// <summary>Response tokens.</summary>
internal static class Tds
{
    public const byte DoneToken = 0xFD, DoneProcToken = 0xFE, DoneInProcToken = 0xFF;
    public const int DoneMore = 0x01, DoneError = 0x02, DoneCount = 0x10, DoneAttn = 0x20;
    public const int CmdSelect = 0xC1, CmdUpdate = 0xC5, CmdExecute = 0xE0;

    public static void Done(TdsWriter w, byte token, int status, int curCmd, long rows)
    {
        w.U8(token); w.U16(status); w.U16(curCmd); w.U64((ulong)rows);
    }

    public static void Message(TdsWriter w, bool error, int number, byte state, byte severity, string text, string proc = "") =>
        w.Token(error ? (byte)0xAA : (byte)0xAB, t =>
        {
            // The server name is always SQLSERVERSTUB and the line number always 1, whereas SQL
            // Server reports its own server name and the line in the batch or procedure that
            // raised the message.
            t.I32(number); t.U8(state); t.U8(severity); t.UsVarChar(text); t.BVarChar("SQLSERVERSTUB"); t.BVarChar(proc); t.I32(1);
        });

    public static void EnvChange(TdsWriter w, byte type, string newValue, string oldValue) =>
        w.Token(0xE3, t => { t.U8(type); t.BVarChar(newValue); t.BVarChar(oldValue); });

    public static void EnvChange(TdsWriter w, byte type, byte[] newValue, byte[] oldValue) =>
        w.Token(0xE3, t => { t.U8(type); t.U8(newValue.Length); t.Bytes(newValue); t.U8(oldValue.Length); t.Bytes(oldValue); });

    public static void LoginAck(TdsWriter w) => w.Token(0xAD, t =>
    {
        t.U8(1);                                   // SQL_TSQL
        t.Bytes([0x74, 0x00, 0x00, 0x04]);         // TDS 7.4
        // Product name, TDS version and server version 16.0.4000 are fixed and do not depend on
        // what the client asked for, whereas SQL Server reports its own build and can negotiate an
        // older TDS version.
        t.BVarChar("Microsoft SQL Server");
        t.Bytes([16, 0, 0x0F, 0xA0]);              // 16.0.4000
    });

    public static void ColMetadata(TdsWriter w, IReadOnlyList<(string Name, TdsType Type)> cols)
    {
        w.U8(0x81);
        w.U16(cols.Count);
        foreach (var (name, type) in cols)
        {
            w.U32(0);          // UserType
            // Every result column is flagged nullable, whereas SQL Server clears this flag for NOT
            // NULL columns, so schema-reading code sees AllowDBNull true throughout.
            w.U16(0x0001);     // Flags: nullable
            type.WriteInfo(w);
            w.BVarChar(name);
        }
    }

    public static void ReturnValue(TdsWriter w, int ordinal, string name, TdsType type, object value)
    {
        w.U8(0xAC);
        w.U16(ordinal);
        w.BVarChar(name);
        w.U8(0x01);            // output parameter
        w.U32(0);              // UserType
        w.U16(0x0001);         // Flags: nullable
        type.WriteInfo(w);
        type.WriteValue(w, value);
    }

    public static void ReturnStatus(TdsWriter w, int value) { w.U8(0x79); w.I32(value); }
}
