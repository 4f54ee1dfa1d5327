// SqlServer: a small TDS front for the tests (SQL Server's wire protocol, MS-TDS 7.4, as spoken by
// System.Data.SqlClient). It answers nothing by itself: every request is handed to MariaDB through
// MySqlConnector, one MariaDB connection per client connection, and MariaDB's results, output values
// and errors are sent back as TDS tokens.
//   usage: dotnet SqlServer.dll <tdsPort> <mariadbPort>     (both on 127.0.0.1)
//   SIGHUP forgets the cached procedure parameter lists (sent by stubs/servers.sh reload).
using System.Buffers.Binary;
using System.Collections.Concurrent;
using System.Data;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Numerics;
using System.Runtime.InteropServices;
using System.Text;
using MySqlConnector;

static class Program
{
    static int Main(string[] args)
    {
        int tdsPort = args.Length > 0 ? int.Parse(args[0]) : 14330;
        int myPort = args.Length > 1 ? int.Parse(args[1]) : 13306;
        Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        Session.MyConnString = new MySqlConnectionStringBuilder
        {
            Server = "127.0.0.1", Port = (uint)myPort, UserID = "root", Database = "dbo",
            AllowUserVariables = true, Pooling = false, ConvertZeroDateTime = true, TreatTinyAsBoolean = false,
            DefaultCommandTimeout = 0, SslMode = MySqlSslMode.None, CharacterSet = "utf8mb4",
        }.ConnectionString;
        using var hup = PosixSignalRegistration.Create(PosixSignal.SIGHUP, c =>
        {
            c.Cancel = true; Session.ProcCache.Clear(); Console.WriteLine("procedure parameter cache cleared");
        });
        var listener = new TcpListener(IPAddress.Loopback, tdsPort);
        listener.Start();
        Console.WriteLine($"TDS front on 127.0.0.1:{tdsPort} -> MariaDB 127.0.0.1:{myPort}");
        int spid = 50;
        while (true)
        {
            var client = listener.AcceptTcpClient();
            client.NoDelay = true;
            var s = new Session(client, Interlocked.Increment(ref spid));
            new Thread(s.Run) { IsBackground = true }.Start();
        }
    }
}

/// <summary>An error to send to the client as an ERROR token.</summary>
sealed class TdsError(int number, string message) : Exception(message) { public int Number = number; }

/// <summary>TYPE_INFO of a column, parameter or return value.</summary>
sealed class TypeInfo
{
    public byte Type; public int Len; public byte Prec, Scale; public byte[] Coll;
    public bool Plp => Len == 0xFFFF && Type is T.NVARCHAR or T.BIGVARCHR or T.BIGVARBIN;
}

sealed class Param { public string Name; public bool Out; public TypeInfo Type; public object Value; }

/// <summary>TDS type codes and conversions between TDS values and .NET values.</summary>
static class T
{
    public const byte INTN = 0x26, BITN = 0x68, FLTN = 0x6D, MONEYN = 0x6E, DATETIMN = 0x6F, DECIMALN = 0x6A,
        NUMERICN = 0x6C, NVARCHAR = 0xE7, NCHAR = 0xEF, BIGVARCHR = 0xA7, BIGCHAR = 0xAF, BIGVARBIN = 0xA5,
        BIGBINARY = 0xAD, GUID = 0x24, DATEN = 0x28, TIMEN = 0x29, DATETIME2N = 0x2A, TEXT = 0x23, NTEXT = 0x63, IMAGE = 0x22;
    public static readonly CultureInfo CI = CultureInfo.InvariantCulture;
    public static readonly byte[] Collation = [0x09, 0x04, 0xD0, 0x00, 0x34]; // SQL_Latin1_General_CP1_CI_AS
    static Encoding Ansi => Encoding.GetEncoding(1252);
    static readonly DateTime Base1900 = new(1900, 1, 1), MinSqlDate = new(1753, 1, 1);

    // fixed-length types -> (size, nullable type used when echoing them back)
    static readonly Dictionary<byte, (int Size, byte N)> Fixed = new()
    {
        [0x1F] = (0, INTN), [0x30] = (1, INTN), [0x32] = (1, BITN), [0x34] = (2, INTN), [0x38] = (4, INTN),
        [0x7F] = (8, INTN), [0x3B] = (4, FLTN), [0x3E] = (8, FLTN), [0x3A] = (4, DATETIMN), [0x3D] = (8, DATETIMN),
        [0x7A] = (4, MONEYN), [0x3C] = (8, MONEYN),
    };

    public static TypeInfo Read(Rd r)
    {
        var t = new TypeInfo { Type = r.U8() };
        if (Fixed.TryGetValue(t.Type, out var f)) { t.Len = f.Size; return t; }
        switch (t.Type)
        {
            case INTN or BITN or FLTN or MONEYN or DATETIMN or GUID: t.Len = r.U8(); break;
            case DECIMALN or NUMERICN: t.Len = r.U8(); t.Prec = r.U8(); t.Scale = r.U8(); break;
            case DATEN: break;
            case TIMEN or DATETIME2N: t.Scale = r.U8(); break;
            case NVARCHAR or NCHAR or BIGVARCHR or BIGCHAR: t.Len = r.U16(); t.Coll = r.Bytes(5); break;
            case BIGVARBIN or BIGBINARY: t.Len = r.U16(); break;
            case TEXT or NTEXT: t.Len = r.I32(); t.Coll = r.Bytes(5); break;
            case IMAGE: t.Len = r.I32(); break;
            // Types outside this switch, such as xml, sql_variant, user-defined types and
            // table-valued parameters, are refused with error 50000, whereas SQL Server accepts
            // them.
            default: throw new TdsError(50000, $"TDS type 0x{t.Type:X2} is not supported by the stand-in");
        }
        return t;
    }

    /// <summary>The type to answer in for a parameter the client sent: fixed types become nullable ones.</summary>
    public static TypeInfo Nullable(TypeInfo t) =>
        Fixed.TryGetValue(t.Type, out var f) ? new TypeInfo { Type = f.N, Len = t.Type == 0x1F ? 4 : f.Size } :
        t.Type is TEXT or NTEXT or IMAGE ? new TypeInfo { Type = t.Type == IMAGE ? BIGVARBIN : t.Type == TEXT ? BIGVARCHR : NVARCHAR, Len = 0xFFFF, Coll = Collation } : t;

    /// <summary>Reads one value; null stands for SQL NULL.</summary>
    public static object ReadValue(Rd r, TypeInfo t)
    {
        byte[] b;
        if (Fixed.ContainsKey(t.Type)) b = r.Bytes(t.Len);
        else if (t.Type is NVARCHAR or NCHAR or BIGVARCHR or BIGCHAR or BIGVARBIN or BIGBINARY)
        {
            if (t.Plp) { b = r.Plp(); if (b == null) return null; }
            else { int n = r.U16(); if (n == 0xFFFF) return null; b = r.Bytes(n); }
        }
        else if (t.Type is TEXT or NTEXT or IMAGE)
        {
            int n = r.I32(); if (n == -1) return null;
            b = r.Bytes(n);
        }
        else { int n = r.U8(); if (n == 0) return null; b = r.Bytes(n); }
        if (t.Type == 0x1F) return null;
        var s = b.AsSpan();
        switch (t.Type)
        {
            case 0x30 or 0x34 or 0x38 or 0x7F or INTN:
                return b.Length switch { 1 => (int)b[0], 2 => (int)BinaryPrimitives.ReadInt16LittleEndian(s),
                    4 => BinaryPrimitives.ReadInt32LittleEndian(s), _ => (object)BinaryPrimitives.ReadInt64LittleEndian(s) };
            case 0x32 or BITN: return b[0] != 0;
            case 0x3B or 0x3E or FLTN: return b.Length == 4 ? BinaryPrimitives.ReadSingleLittleEndian(s) : BinaryPrimitives.ReadDoubleLittleEndian(s);
            case 0x7A or 0x3C or MONEYN:
                return (b.Length == 4 ? BinaryPrimitives.ReadInt32LittleEndian(s)
                    : ((long)BinaryPrimitives.ReadInt32LittleEndian(s) << 32) | BinaryPrimitives.ReadUInt32LittleEndian(s[4..])) / 10000m;
            case 0x3A or 0x3D or DATETIMN:
                return b.Length == 4
                    ? Base1900.AddDays(BinaryPrimitives.ReadUInt16LittleEndian(s)).AddMinutes(BinaryPrimitives.ReadUInt16LittleEndian(s[2..]))
                    : Base1900.AddDays(BinaryPrimitives.ReadInt32LittleEndian(s)).AddMilliseconds((long)(BinaryPrimitives.ReadUInt32LittleEndian(s[4..]) / 0.3 + 0.5));
            case DECIMALN or NUMERICN:
            {
                var m = new BigInteger(s[1..], isUnsigned: true);
                if (b[0] == 0) m = -m;
                if (t.Scale <= 28 && BigInteger.Abs(m) < (BigInteger.One << 96))
                    return new decimal((int)(uint)(BigInteger.Abs(m) & uint.MaxValue), (int)(uint)((BigInteger.Abs(m) >> 32) & uint.MaxValue),
                        (int)(uint)(BigInteger.Abs(m) >> 64), m.Sign < 0, t.Scale);
                var str = BigInteger.Abs(m).ToString().PadLeft(t.Scale + 1, '0');
                return (m.Sign < 0 ? "-" : "") + str[..^t.Scale] + (t.Scale > 0 ? "." + str[^t.Scale..] : "");
            }
            case NVARCHAR or NCHAR or NTEXT: return Encoding.Unicode.GetString(b);
            case BIGVARCHR or BIGCHAR or TEXT: return Ansi.GetString(b);
            case GUID: return new Guid(b).ToString();
            case DATEN: return Date(b);
            case TIMEN: return TimeSpan.FromTicks(Time(b, t.Scale));
            case DATETIME2N: return Date(b[^3..]).AddTicks(Time(b[..^3], t.Scale));
            default: return b; // binary
        }
    }
    static DateTime Date(byte[] b) => DateTime.MinValue.AddDays(b[0] | b[1] << 8 | b[2] << 16);
    static long Time(byte[] b, int scale)
    {
        long v = 0; for (int i = b.Length - 1; i >= 0; i--) v = v << 8 | b[i];
        for (int i = scale; i < 7; i++) v *= 10;
        return v;
    }

    static object Norm(object v) => v is byte[] b ? Encoding.UTF8.GetString(b) : v;
    static long ToLong(object v) => Norm(v) switch
    {
        string s => (long)decimal.Truncate(decimal.Parse(s, NumberStyles.Float, CI)), bool x => x ? 1 : 0,
        DateTime d => (long)(d - Base1900).TotalDays, var x => Convert.ToInt64(x, CI),
    };
    static double ToDouble(object v) => Norm(v) is bool x ? (x ? 1 : 0) : Convert.ToDouble(Norm(v), CI);
    static DateTime ToDate(object v) => Norm(v) switch
    {
        DateTime d => d, string s => DateTime.Parse(s, CI), DateOnly d => d.ToDateTime(TimeOnly.MinValue),
        var x => Base1900.AddDays(ToDouble(x)),
    };
    static string ToStr(object v) => Norm(v) switch
    {
        DateTime d => d.ToString(d.TimeOfDay == TimeSpan.Zero ? "yyyy-MM-dd" : "yyyy-MM-dd HH:mm:ss.FFFFFFF", CI),
        double d => d.ToString("R", CI), float f => f.ToString("R", CI), bool x => x ? "1" : "0",
        var x => Convert.ToString(x, CI),
    };

    /// <summary>Writes one value in type t, converting what MariaDB gave; null/DBNull is SQL NULL.
    /// strict: cut strings to the declared length (return values), else only to what TDS can carry.</summary>
    public static void WriteValue(Wr w, TypeInfo t, object v, bool strict)
    {
        bool isNull = v == null || v is DBNull;
        switch (t.Type)
        {
            case INTN:
                if (isNull) { w.U8(0); break; }
                long l = ToLong(v); w.U8(t.Len);
                if (t.Len == 1) w.U8((byte)l); else if (t.Len == 2) w.U16((ushort)(short)l); else if (t.Len == 4) w.I32((int)l); else w.I64(l);
                break;
            case BITN: if (isNull) w.U8(0); else { w.U8(1); w.U8(v is bool x ? (x ? 1 : 0) : ToLong(v) != 0 ? 1 : 0); } break;
            case FLTN:
                if (isNull) { w.U8(0); break; }
                w.U8(t.Len);
                if (t.Len == 4) w.I32(BitConverter.SingleToInt32Bits((float)ToDouble(v))); else w.I64(BitConverter.DoubleToInt64Bits(ToDouble(v)));
                break;
            case MONEYN:
                if (isNull) { w.U8(0); break; }
                long m = (long)Math.Round(Convert.ToDecimal(Norm(v), CI) * 10000m); w.U8(t.Len);
                if (t.Len == 4) w.I32((int)m); else { w.I32((int)(m >> 32)); w.I32((int)m); }
                break;
            case DATETIMN:
            {
                if (isNull) { w.U8(0); break; }
                // Dates before 1753-01-01 are sent as 1753-01-01, because SQL Server's datetime
                // has no value below that date.
                var d = ToDate(v); if (d < MinSqlDate) d = MinSqlDate;
                int days = (d.Date - Base1900).Days; w.U8(t.Len);
                if (t.Len == 4) { w.U16(days); w.U16((int)d.TimeOfDay.TotalMinutes); break; }
                long ticks = (long)Math.Round(d.TimeOfDay.Ticks * 300.0 / TimeSpan.TicksPerSecond);
                if (ticks >= 300L * 86400) { days++; ticks = 0; }
                w.I32(days); w.I32((int)ticks);
                break;
            }
            case DECIMALN or NUMERICN: if (isNull) w.U8(0); else WriteDecimal(w, t, v); break;
            case NVARCHAR or NCHAR or BIGVARCHR or BIGCHAR or BIGVARBIN or BIGBINARY:
            {
                if (isNull) { if (t.Plp) w.I64(-1); else w.U16(0xFFFF); break; }
                byte[] b = t.Type is BIGVARBIN or BIGBINARY ? (v as byte[] ?? Encoding.UTF8.GetBytes(ToStr(v)))
                    : t.Type is NVARCHAR or NCHAR ? Encoding.Unicode.GetBytes(ToStr(v)) : Ansi.GetBytes(ToStr(v));
                if (t.Plp)
                {
                    w.I64(b.Length);
                    for (int off = 0; off < b.Length; off += 0x4000) { int n = Math.Min(0x4000, b.Length - off); w.I32(n); w.Raw(b.AsSpan(off, n)); }
                    w.I32(0);
                    break;
                }
                int max = strict ? t.Len : 8000, len = Math.Min(b.Length, max);
                if (t.Type is NVARCHAR or NCHAR) len &= ~1;
                w.U16(len); w.Raw(b.AsSpan(0, len));
                break;
            }
            case GUID: if (isNull) w.U8(0); else { w.U8(16); w.Raw(Guid.Parse(ToStr(v)).ToByteArray()); } break;
            case DATEN or TIMEN or DATETIME2N:
            {
                if (isNull) { w.U8(0); break; }
                int tl = t.Scale <= 2 ? 3 : t.Scale <= 4 ? 4 : 5;
                long units = 0; DateTime d = default;
                if (t.Type == TIMEN) units = (v is TimeSpan ts ? ts : TimeSpan.Parse(ToStr(v), CI)).Ticks;
                else { d = ToDate(v); units = d.TimeOfDay.Ticks; }
                for (int i = t.Scale; i < 7; i++) units /= 10;
                w.U8(t.Type == DATEN ? 3 : t.Type == TIMEN ? tl : tl + 3);
                if (t.Type != DATEN) for (int i = 0; i < tl; i++) w.U8((int)(units >> (8 * i)));
                if (t.Type != TIMEN) { int days = (int)(d.Date - DateTime.MinValue).TotalDays; w.U8(days); w.U8(days >> 8); w.U8(days >> 16); }
                break;
            }
            default: throw new TdsError(50000, $"cannot send TDS type 0x{t.Type:X2}");
        }
    }

    public static int DecimalLen(int prec) => prec <= 9 ? 5 : prec <= 19 ? 9 : prec <= 28 ? 13 : 17;

    static void WriteDecimal(Wr w, TypeInfo t, object v)
    {
        v = Norm(v);
        string s = (v switch { double d => ((decimal)d).ToString(CI), float f => ((decimal)f).ToString(CI), bool x => x ? "1" : "0", _ => Convert.ToString(v, CI) }).Trim();
        if (s.Contains('E') || s.Contains('e')) s = decimal.Parse(s, NumberStyles.Float, CI).ToString(CI);
        bool neg = s.StartsWith('-'); s = s.TrimStart('-', '+');
        int dot = s.IndexOf('.');
        string ip = dot < 0 ? s : s[..dot], fp = dot < 0 ? "" : s[(dot + 1)..];
        bool up = fp.Length > t.Scale && fp[t.Scale] >= '5';
        fp = fp.Length > t.Scale ? fp[..t.Scale] : fp.PadRight(t.Scale, '0');
        var m = BigInteger.Parse("0" + ip + fp, CI) + (up ? 1 : 0);
        var bytes = m.ToByteArray(isUnsigned: true);
        if (bytes.Length > t.Len - 1) throw new TdsError(8115, $"Arithmetic overflow converting {v} to decimal({t.Prec},{t.Scale}).");
        w.U8(t.Len); w.U8(neg && !m.IsZero ? 0 : 1); w.Raw(bytes); for (int i = bytes.Length; i < t.Len - 1; i++) w.U8(0);
    }

    public static void WriteType(Wr w, TypeInfo t)
    {
        w.U8(t.Type);
        switch (t.Type)
        {
            case DECIMALN or NUMERICN: w.U8(t.Len); w.U8(t.Prec); w.U8(t.Scale); break;
            case NVARCHAR or NCHAR or BIGVARCHR or BIGCHAR: w.U16(t.Len); w.Raw(t.Coll ?? Collation); break;
            case BIGVARBIN or BIGBINARY: w.U16(t.Len); break;
            case DATEN: break;
            case TIMEN or DATETIME2N: w.U8(t.Scale); break;
            default: w.U8(t.Len); break;
        }
    }

    /// <summary>The TDS type for a MariaDB result column.</summary>
    public static TypeInfo ForColumn(MySqlDbColumn c)
    {
        static TypeInfo I(int n) => new() { Type = INTN, Len = n };
        switch (c.ProviderType)
        {
            case MySqlDbType.Int32 or MySqlDbType.Int24 or MySqlDbType.UInt24 or MySqlDbType.UInt16 or MySqlDbType.Year: return I(4);
            case MySqlDbType.Int64 or MySqlDbType.UInt64 or MySqlDbType.UInt32: return I(8);
            case MySqlDbType.Int16 or MySqlDbType.Byte: return I(2); // signed TINYINT does not fit tinyint (0..255)
            case MySqlDbType.UByte: return I(1);
            case MySqlDbType.Bool: return new() { Type = BITN, Len = 1 };
            case MySqlDbType.Bit: return c.ColumnSize == 1 ? new() { Type = BITN, Len = 1 } : I(8);
            case MySqlDbType.Double or MySqlDbType.Float: return new() { Type = FLTN, Len = 8 };
            case MySqlDbType.Decimal or MySqlDbType.NewDecimal:
            {
                int scale = Math.Clamp(c.NumericScale ?? 0, 0, 38), prec = Math.Clamp(Math.Max(c.NumericPrecision ?? 38, scale), 1, 38);
                return new() { Type = DECIMALN, Len = DecimalLen(prec), Prec = (byte)prec, Scale = (byte)scale };
            }
            case MySqlDbType.DateTime or MySqlDbType.Date or MySqlDbType.Timestamp or MySqlDbType.Newdate: return new() { Type = DATETIMN, Len = 8 };
            case MySqlDbType.Blob or MySqlDbType.TinyBlob or MySqlDbType.MediumBlob or MySqlDbType.LongBlob or
                 MySqlDbType.Binary or MySqlDbType.VarBinary or MySqlDbType.Geometry:
                return new() { Type = BIGVARBIN, Len = c.ColumnSize is > 0 and <= 8000 ? c.ColumnSize.Value : 0xFFFF };
            default: // strings, TIME, JSON, ENUM, SET, NULL
            {
                int n = c.ColumnSize ?? int.MaxValue;
                return new() { Type = NVARCHAR, Len = n > 4000 || n < 0 ? 0xFFFF : Math.Max(1, n) * 2, Coll = Collation };
            }
        }
    }
}

/// <summary>Little-endian reader over a received message.</summary>
sealed class Rd(byte[] b)
{
    public readonly byte[] B = b; public int P;
    public bool More => P < B.Length;
    public byte U8() => B[P++];
    public int U16() { int v = BinaryPrimitives.ReadUInt16LittleEndian(B.AsSpan(P)); P += 2; return v; }
    public int I32() { int v = BinaryPrimitives.ReadInt32LittleEndian(B.AsSpan(P)); P += 4; return v; }
    public long I64() { long v = BinaryPrimitives.ReadInt64LittleEndian(B.AsSpan(P)); P += 8; return v; }
    public byte[] Bytes(int n) { var r = B.AsSpan(P, n).ToArray(); P += n; return r; }
    public string Uni(int chars) { var s = Encoding.Unicode.GetString(B, P, chars * 2); P += chars * 2; return s; }
    public string BVar() => Uni(U8());
    public byte[] Plp()
    {
        if (I64() == -1) return null;
        var ms = new MemoryStream();
        for (int n; (n = I32()) != 0;) ms.Write(Bytes(n));
        return ms.ToArray();
    }
}

/// <summary>Little-endian writer of tokens.</summary>
sealed class Wr
{
    public readonly MemoryStream M = new();
    public void U8(int v) => M.WriteByte((byte)v);
    public void U16(int v) { Span<byte> s = stackalloc byte[2]; BinaryPrimitives.WriteUInt16LittleEndian(s, (ushort)v); M.Write(s); }
    public void I32(int v) { Span<byte> s = stackalloc byte[4]; BinaryPrimitives.WriteInt32LittleEndian(s, v); M.Write(s); }
    public void I64(long v) { Span<byte> s = stackalloc byte[8]; BinaryPrimitives.WriteInt64LittleEndian(s, v); M.Write(s); }
    public void Raw(ReadOnlySpan<byte> b) => M.Write(b);
    public void BVar(string s) { U8(s.Length); Raw(Encoding.Unicode.GetBytes(s)); }
    public void USVar(string s) { U16(s.Length); Raw(Encoding.Unicode.GetBytes(s)); }
    /// <summary>A token with a 2-byte length before its body.</summary>
    public void Tok(byte token, Action<Wr> body)
    {
        var t = new Wr(); body(t);
        U8(token); U16((int)t.M.Length); Raw(t.M.GetBuffer().AsSpan(0, (int)t.M.Length));
    }
}

/// <summary>One client connection and its MariaDB connection.</summary>
sealed class Session(TcpClient tcp, int spid)
{
    public static string MyConnString;
    public static readonly ConcurrentDictionary<string, List<(string Name, bool Out)>> ProcCache = new(StringComparer.OrdinalIgnoreCase);
    const byte DONE = 0xFD, DONEPROC = 0xFE, DONEINPROC = 0xFF;
    const int MORE = 0x01, ERROR = 0x02, COUNT = 0x10, ATTN = 0x20;
    const int CMD_SELECT = 0xC1, CMD_OTHER = 0xC5;

    readonly NetworkStream ns = tcp.GetStream();
    readonly Wr w = new();
    int packetSize = 4096; byte packetId;
    MySqlConnection my;
    long txId, txCount;

    public void Run()
    {
        try
        {
            while (true)
            {
                var (type, status, data) = ReadMessage();
                if (data == null) break;
                Handle(type, status, data);
            }
        }
        catch (Exception e) when (e is IOException or SocketException or ObjectDisposedException) { }
        catch (Exception e) { Console.Error.WriteLine($"session {spid}: {e}"); }
        finally { my?.Dispose(); tcp.Dispose(); }
    }

    (byte, byte, byte[]) ReadMessage()
    {
        var msg = new MemoryStream(); var h = new byte[8]; byte type = 0, status0 = 0; bool first = true;
        while (true)
        {
            try { ns.ReadExactly(h); } catch (EndOfStreamException) { return (0, 0, null); }
            int len = BinaryPrimitives.ReadUInt16BigEndian(h.AsSpan(2));
            var body = new byte[len - 8]; ns.ReadExactly(body); msg.Write(body);
            if (first) { type = h[0]; status0 = h[1]; first = false; }
            if ((h[1] & 1) != 0) return (type, status0, msg.ToArray());
        }
    }

    /// <summary>Sends what is buffered as packets of the negotiated size; eom ends the message,
    /// otherwise a part smaller than one packet stays buffered.</summary>
    void Flush(bool eom)
    {
        byte[] buf = w.M.GetBuffer(); int len = (int)w.M.Length, max = packetSize - 8, off = 0;
        var h = new byte[8];
        while (len - off > max || eom)
        {
            int n = Math.Min(max, len - off); bool last = eom && off + n == len;
            h[0] = 4; h[1] = (byte)(last ? 1 : 0);
            BinaryPrimitives.WriteUInt16BigEndian(h.AsSpan(2), (ushort)(n + 8));
            BinaryPrimitives.WriteUInt16BigEndian(h.AsSpan(4), (ushort)spid);
            h[6] = ++packetId; h[7] = 0;
            ns.Write(h); ns.Write(buf, off, n); off += n;
            if (last) break;
        }
        var rest = buf.AsSpan(off, len - off).ToArray();
        w.M.SetLength(0); w.M.Write(rest);
    }

    void Done(byte token, int status, int cmd, long count) { w.U8(token); w.U16(status); w.U16(cmd); w.I64(count); }

    long tokenStart = -1; // start of a ROW/RETURNVALUE being written: dropped if writing it fails

    void Error(Exception e)
    {
        if (tokenStart >= 0) { w.M.SetLength(tokenStart); tokenStart = -1; }
        int number = e is MySqlException me ? (me.Number != 0 ? me.Number : 50000) : e is TdsError te ? te.Number : 50000;
        string msg = e.Message.Length > 4000 ? e.Message[..4000] : e.Message;
        if (e is not MySqlException && e is not TdsError) Console.Error.WriteLine($"session {spid}: {e}");
        w.Tok(0xAA, t => { t.I32(number); t.U8(1); t.U8(16); t.USVar(msg); t.BVar("BRAMETO"); t.BVar(""); t.I32(1); });
    }

    void Env(int type, byte[] newValue, byte[] oldValue) =>
        w.Tok(0xE3, t => { t.U8(type); t.U8(newValue.Length); t.Raw(newValue); t.U8(oldValue.Length); t.Raw(oldValue); });
    void Env(int type, string newValue, string oldValue) =>
        w.Tok(0xE3, t => { t.U8(type); t.BVar(newValue); t.BVar(oldValue); });

    void Handle(byte type, byte status, byte[] d)
    {
        switch (type)
        {
            case 0x12: PreLogin(); return;
            case 0x10: Login(d); return;
            // Nothing is cancelled: each request runs to its end before the next message is read,
            // whereas SQL Server stops the running request when an attention arrives.
            case 0x06: Done(DONE, ATTN, 0, 0); Flush(true); return; // attention: the request is already answered
        }
        byte final = type == 0x03 ? DONEPROC : DONE;
        try
        {
            if (my == null || my.State != ConnectionState.Open) { my?.Dispose(); my = OpenMy(); }
            if ((status & 0x08) != 0) // RESETCONNECTION of a pooled connection (0x10, SKIPTRAN, keeps everything)
            {
                my.ResetConnectionAsync().GetAwaiter().GetResult(); // also rolls back an open transaction
                SetCollation(my);
                txId = 0;
                Env(18, [], []);
            }
            switch (type)
            {
                case 0x01: Batch(d); break;
                case 0x03: Rpc(d); return;
                case 0x0E: TransactionRequest(d); break;
                default: throw new TdsError(50000, $"TDS message type {type} is not supported by the stand-in");
            }
            Done(DONE, 0, 0, 0);
        }
        catch (Exception e) when (e is not IOException and not SocketException)
        {
            Error(e);
            Done(final, ERROR, 0, 0);
        }
        Flush(true);
    }

    void PreLogin()
    {
        // VERSION, ENCRYPTION (2 = not supported), INSTOPT (0 = ok), MARS (0 = off)
        (byte Token, byte[] Data)[] opts = [(0, [12, 0, 0x07, 0xD0, 0, 0]), (1, [2]), (2, [0]), (4, [0])];
        int off = opts.Length * 5 + 1;
        foreach (var (tok, data) in opts) { w.U8(tok); w.U8(off >> 8); w.U8(off); w.U8(data.Length >> 8); w.U8(data.Length); off += data.Length; }
        w.U8(0xFF);
        foreach (var (_, data) in opts) w.Raw(data);
        Flush(true);
    }

    /// <summary>Literals and variables take the database's collation, as its columns do.</summary>
    static MySqlConnection OpenMy() { var c = new MySqlConnection(MyConnString); c.Open(); SetCollation(c); return c; }
    static void SetCollation(MySqlConnection c)
    {
        using var cmd = new MySqlCommand("SET collation_connection = utf8mb4_uca1400_as_ci", c);
        cmd.ExecuteNonQuery();
    }

    void Login(byte[] d)
    {
        // The login's user name and password are never checked, so any login succeeds once the
        // MariaDB connection opens.
        int requested = BinaryPrimitives.ReadInt32LittleEndian(d.AsSpan(8));
        int size = requested == 0 ? 4096 : Math.Clamp(requested, 512, 32767);
        try { my = OpenMy(); }
        catch (Exception e)
        {
            w.Tok(0xAA, t => { t.I32(18456); t.U8(1); t.U8(14); t.USVar("Login failed: MariaDB: " + e.Message); t.BVar("BRAMETO"); t.BVar(""); t.I32(1); });
            Done(DONE, ERROR, 0, 0); Flush(true); tcp.Close(); return;
        }
        // The database is always reported as dbo, whatever database the login asked for.
        Env(1, "dbo", "master");
        Env(7, T.Collation, []);
        w.Tok(0xAD, t => { t.U8(1); t.Raw([0x74, 0x00, 0x00, 0x04]); t.BVar("BRAMETO TDS front (MariaDB)"); t.Raw([12, 0, 0x07, 0xD0]); });
        Env(4, size.ToString(T.CI), packetSize.ToString(T.CI));
        Done(DONE, 0, 0, 0);
        Flush(true);
        packetSize = size;
    }

    static void SkipHeaders(Rd r) { int total = BinaryPrimitives.ReadInt32LittleEndian(r.B.AsSpan(r.P)); r.P += total; }

    void Batch(byte[] d)
    {
        var r = new Rd(d); SkipHeaders(r);
        string sql = r.Uni((d.Length - r.P) / 2);
        if (sql.Contains("procedure", StringComparison.OrdinalIgnoreCase)) ProcCache.Clear(); // DDL sent through the front
        // Apart from brackets, the T-SQL text reaches MariaDB unchanged, so T-SQL-only syntax such
        // as TOP fails with a MariaDB error.
        Run(new MySqlCommand(Translate(sql), my), DONE);
    }

    void Rpc(byte[] d)
    {
        var r = new Rd(d); SkipHeaders(r);
        while (r.More)
        {
            int nameLen = r.U16();
            string name;
            if (nameLen == 0xFFFF) { int id = r.U16(); name = id == 10 ? "sp_executesql" : "sp_#" + id; } else name = r.Uni(nameLen);
            r.U16(); // option flags
            var ps = new List<Param>();
            while (r.More && r.B[r.P] is not (0xFF or 0xFE))
            {
                var p = new Param { Name = r.BVar() };
                p.Out = (r.U8() & 1) != 0; p.Type = T.Read(r); p.Value = T.ReadValue(r, p.Type);
                ps.Add(p);
            }
            bool more = r.More; if (more) r.U8();
            try
            {
                // Of the numbered system procedures, only sp_executesql (id 10) is run. The
                // others, such as sp_prepare and sp_execute, which SQL Server runs, get error 2812
                // here.
                if (name.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase) || name.EndsWith(".sp_executesql", StringComparison.OrdinalIgnoreCase)) ExecuteSql(ps);
                else if (name.StartsWith("sp_#")) throw new TdsError(2812, $"Could not find stored procedure '{name}' (the stand-in knows only sp_executesql).");
                else CallProcedure(name, ps, true);
                Done(DONEPROC, more ? MORE : 0, 0, 0);
            }
            catch (Exception e) when (e is not IOException and not SocketException)
            {
                Error(e);
                Done(DONEPROC, ERROR | (more ? MORE : 0), 0, 0);
            }
        }
        Flush(true);
    }

    void ExecuteSql(List<Param> ps)
    {
        if (ps.Count == 0 || ps[0].Value is not string sql) throw new TdsError(50000, "sp_executesql without a statement");
        var cmd = new MySqlCommand(Translate(sql), my);
        foreach (var p in ps.Skip(2)) cmd.Parameters.AddWithValue("@" + p.Name.TrimStart('@'), p.Value ?? DBNull.Value);
        Run(cmd, DONEINPROC);
        // The return status is always 0, whereas SQL Server would send the value given by the
        // procedure's RETURN statement.
        w.U8(0x79); w.I32(0); // RETURNSTATUS
        foreach (var p in ps.Skip(2).Where(p => p.Out)) ReturnValue(ps.IndexOf(p), p, p.Value);
    }

    void CallProcedure(string rawName, List<Param> ps, bool retry)
    {
        string name = rawName.Replace("[", "").Replace("]", "").Replace("`", "").Split('.')[^1].Trim();
        var defs = ProcParams(name);
        var cmd = new MySqlCommand { Connection = my };
        var pre = new StringBuilder(); var args = new List<string>(); var outs = new List<(Param P, string Var)>();
        var used = new HashSet<Param>();
        for (int i = 0; i < defs.Count; i++)
        {
            var (pname, isOut) = defs[i];
            string key = pname.StartsWith("p_", StringComparison.OrdinalIgnoreCase) ? pname[2..] : pname;
            // Arguments are matched only by name, so parameters sent by position without names,
            // which SQL Server binds in order, never match.
            var p = ps.FirstOrDefault(x => x.Name.TrimStart('@').Equals(key, StringComparison.OrdinalIgnoreCase))
                 ?? ps.FirstOrDefault(x => x.Name.TrimStart('@').Equals(pname, StringComparison.OrdinalIgnoreCase));
            // A parameter the client did not send is passed as NULL, whereas SQL Server would use
            // the parameter's declared default or raise error 201.
            string arg = "NULL";
            if (p != null) { used.Add(p); arg = "@P" + i; cmd.Parameters.AddWithValue(arg, p.Value ?? DBNull.Value); }
            if (isOut)
            {
                string v = "@_o" + i; pre.Append($"SET {v} = {arg}; "); arg = v;
                if (p?.Out == true) outs.Add((p, v));
            }
            else if (p?.Out == true) outs.Add((p, null));
            args.Add(arg);
        }
        var extra = ps.FirstOrDefault(p => !used.Contains(p));
        // When the procedure has no parameters, extra arguments are dropped silently, whereas SQL
        // Server raises error 8144.
        if (extra != null && defs.Count > 0) throw new TdsError(8145, $"{extra.Name} is not a parameter for procedure {name}.");
        cmd.CommandText = pre + $"CALL `dbo`.`{name}`({string.Join(", ", args)})";
        try { Run(cmd, DONEINPROC); }
        catch (MySqlException e) when (e.Number == 1318 && retry) // wrong number of arguments: the cached list is stale
        {
            ProcCache.TryRemove(name, out _); CallProcedure(rawName, ps, false); return;
        }
        var values = new Dictionary<string, object>();
        var vars = outs.Where(o => o.Var != null).Select(o => o.Var).ToList();
        if (vars.Count > 0)
        {
            using var rd = new MySqlCommand("SELECT " + string.Join(", ", vars), my).ExecuteReader();
            rd.Read();
            for (int i = 0; i < vars.Count; i++) values[vars[i]] = rd.IsDBNull(i) ? null : rd.GetValue(i);
        }
        // The return status is fixed at 0 here as well, not taken from the procedure's RETURN
        // value as SQL Server does.
        w.U8(0x79); w.I32(0); // RETURNSTATUS
        foreach (var (p, v) in outs) ReturnValue(ps.IndexOf(p), p, v == null ? p.Value : values[v]);
    }

    void ReturnValue(int ordinal, Param p, object value)
    {
        var t = T.Nullable(p.Type);
        tokenStart = w.M.Length; w.U8(0xAC); w.U16(ordinal); w.BVar(p.Name); w.U8(1); w.I32(0); w.U16(0);
        T.WriteType(w, t); T.WriteValue(w, t, value, true);
        tokenStart = -1;
    }

    List<(string, bool)> ProcParams(string name)
    {
        if (ProcCache.TryGetValue(name, out var cached)) return cached;
        var list = new List<(string, bool)>();
        using var cmd = new MySqlCommand("SELECT PARAMETER_NAME, PARAMETER_MODE FROM information_schema.PARAMETERS WHERE SPECIFIC_SCHEMA = 'dbo' " +
            "AND SPECIFIC_NAME = @n AND ROUTINE_TYPE = 'PROCEDURE' AND ORDINAL_POSITION > 0 ORDER BY ORDINAL_POSITION", my);
        cmd.Parameters.AddWithValue("@n", name);
        using (var rd = cmd.ExecuteReader())
            while (rd.Read()) list.Add((rd.GetString(0), rd.GetString(1) != "IN"));
        if (list.Count > 0) ProcCache[name] = list; // a procedure without parameters (or not there yet) is looked up again
        return list;
    }

    /// <summary>Runs a command and writes every result set (COLMETADATA, ROW..., done token with the row count).</summary>
    void Run(MySqlCommand cmd, byte doneToken)
    {
        bool any = false;
        using (var rd = cmd.ExecuteReader())
        {
            do
            {
                if (rd.FieldCount == 0) continue;
                any = true;
                var cols = rd.GetColumnSchema().Cast<MySqlDbColumn>().ToArray();
                var types = cols.Select(T.ForColumn).ToArray();
                w.U8(0x81); w.U16(cols.Length);
                for (int i = 0; i < cols.Length; i++)
                {
                    w.I32(0); w.U16(0x0009); T.WriteType(w, types[i]); // nullable, updatable
                    var cn = cols[i].ColumnName ?? ""; w.BVar(cn.Length > 128 ? cn[..128] : cn);
                }
                long n = 0;
                while (rd.Read())
                {
                    tokenStart = w.M.Length; w.U8(0xD1);
                    for (int i = 0; i < cols.Length; i++)
                    {
                        object v = rd.IsDBNull(i) ? null : types[i].Type == T.DECIMALN ? rd.GetMySqlDecimal(i).ToString() : rd.GetValue(i);
                        T.WriteValue(w, types[i], v, false);
                    }
                    tokenStart = -1; n++;
                    if (w.M.Length > 65536) Flush(false);
                }
                Done(doneToken, MORE | COUNT, CMD_SELECT, n);
            } while (rd.NextResult());
            if (!any && rd.RecordsAffected >= 0) Done(doneToken, MORE | COUNT, CMD_OTHER, rd.RecordsAffected);
        }
    }

    void TransactionRequest(byte[] d)
    {
        var r = new Rd(d); SkipHeaders(r);
        int request = r.U16();
        switch (request)
        {
            case 5: Begin(r.U8()); break; // TM_BEGIN_XACT: isolation level, name
            case 7 or 8: // TM_COMMIT_XACT / TM_ROLLBACK_XACT: name, flags (0x01: begin a new one: isolation, name)
            {
                string savepoint = r.More ? r.BVar() : "";
                int flags = r.More ? r.U8() : 0;
                if (request == 8 && savepoint.Length > 0) { Exec($"ROLLBACK TO SAVEPOINT `{savepoint}`"); break; }
                Exec(request == 7 ? "COMMIT" : "ROLLBACK");
                Env(request == 7 ? 9 : 10, [], BitConverter.GetBytes(txId));
                txId = 0;
                if ((flags & 1) != 0) Begin(r.U8());
                break;
            }
            case 9: Exec($"SAVEPOINT `{r.BVar()}`"); break; // TM_SAVE_XACT
            default: throw new TdsError(50000, $"transaction manager request {request} (distributed transactions) is not supported by the stand-in");
        }
    }

    void Begin(int isolation)
    {
        // READ UNCOMMITTED / READ COMMITTED as asked; REPEATABLE READ, SERIALIZABLE and SNAPSHOT run as
        // InnoDB's REPEATABLE READ (consistent reads without the share locks of SERIALIZABLE).
        string level = isolation switch { 1 => "READ UNCOMMITTED", 2 => "READ COMMITTED", _ => "REPEATABLE READ" };
        Exec($"SET TRANSACTION ISOLATION LEVEL {level}; START TRANSACTION");
        txId = ((long)spid << 32) | (uint)++txCount;
        Env(8, BitConverter.GetBytes(txId), []);
    }

    void Exec(string sql) { using var c = new MySqlCommand(sql, my); c.ExecuteNonQuery(); }

    /// <summary>T-SQL brackets [x] become `x` outside string literals and comments; the rest is kept.</summary>
    static string Translate(string sql)
    {
        var sb = new StringBuilder(sql.Length);
        for (int i = 0; i < sql.Length; i++)
        {
            char c = sql[i];
            if (c is '\'' or '"' or '`')
            {
                int j = i + 1;
                while (j < sql.Length)
                {
                    if (sql[j] == '\\' && c != '`') { j += 2; continue; }
                    if (sql[j] == c) { if (j + 1 < sql.Length && sql[j + 1] == c) { j += 2; continue; } break; }
                    j++;
                }
                j = Math.Min(j, sql.Length - 1); sb.Append(sql, i, j - i + 1); i = j;
            }
            else if (c == '-' && i + 1 < sql.Length && sql[i + 1] == '-')
            {
                int j = sql.IndexOf('\n', i); if (j < 0) j = sql.Length - 1;
                sb.Append(sql, i, j - i + 1); i = j;
            }
            else if (c == '/' && i + 1 < sql.Length && sql[i + 1] == '*')
            {
                int j = sql.IndexOf("*/", i + 2, StringComparison.Ordinal); j = j < 0 ? sql.Length - 1 : j + 1;
                sb.Append(sql, i, j - i + 1); i = j;
            }
            else if (c == '[' && sql.IndexOf(']', i) is var e && e > i) { sb.Append('`').Append(sql, i + 1, e - i - 1).Append('`'); i = e; }
            else sb.Append(c);
        }
        return sb.ToString();
    }
}
