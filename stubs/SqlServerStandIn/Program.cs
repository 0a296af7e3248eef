// Stand-in for SQL Server, used because SQL Server can't be had on this machine.
// A small TDS 7.4 server (written from MS-TDS, covering what Mono's System.Data.SqlClient sends:
// PRELOGIN without TLS, LOGIN7, SQL batches, sp_executesql RPCs, transaction-manager requests)
// that hands the SQL to SQLite through SqlEngine. Usage: dotnet SqlServerStandIn.dll <port> <dataFolder>
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Numerics;
using System.Text;

static class Program
{
    static void Main(string[] args)
    {
        if (args.Length < 2) { Console.Error.WriteLine("usage: SqlServerStandIn <port> <dataFolder>"); Environment.Exit(2); }
        int port = int.Parse(args[0]);
        string dir = Path.GetFullPath(args[1]);
        Directory.CreateDirectory(dir);
        var listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Console.WriteLine($"listening on 127.0.0.1:{port}");
        while (true)
        {
            var client = listener.AcceptTcpClient();
            new Thread(() => new Session(client, dir).Run()) { IsBackground = true }.Start();
        }
    }
}

sealed class Session
{
    readonly TcpClient client;
    readonly NetworkStream stream;
    readonly string dir;
    int packetSize = 4096;
    byte packetId;
    long tx;
    SqlEngine db;

    public Session(TcpClient c, string d) { client = c; dir = d; c.NoDelay = true; stream = c.GetStream(); }

    public void Run()
    {
        try
        {
            while (ReadMessage(out byte type, out byte status, out byte[] m))
            {
                if ((status & 0x08) != 0) db?.Reset();   // RESETCONNECTION
                switch (type)
                {
                    case 0x12: PreLogin(); break;
                    case 0x10: Login(m); break;
                    case 0x01: Respond(false, e => db.Execute(Encoding.Unicode.GetString(m, Skip(m), m.Length - Skip(m)), null, e)); break;
                    case 0x03: Respond(true, e => Rpc(m, e)); break;
                    case 0x0E: TransactionRequest(m); break;
                    // The attention is acknowledged at once. Each request runs to the end before
                    // the next message is read, so nothing is cancelled, unlike SQL Server, which
                    // stops the request that is running.
                    case 0x06: { var w = new TokenWriter(); w.Done(0xFD, 0x20, 0, 0); Send(w); break; }   // attention ack
                    default: throw new InvalidDataException($"unsupported TDS packet type 0x{type:X2}");
                }
            }
        }
        catch (IOException) { }
        catch (Exception e) { Console.Error.WriteLine(e); }
        finally { db?.Dispose(); client.Close(); }
    }

    bool ReadMessage(out byte type, out byte status, out byte[] data)
    {
        var ms = new MemoryStream();
        var h = new byte[8];
        type = status = 0; data = null;
        for (bool first = true; ; first = false)
        {
            try { stream.ReadExactly(h); } catch (EndOfStreamException) { if (first) return false; throw; }
            if (first) { type = h[0]; status = h[1]; }
            var body = new byte[(h[2] << 8 | h[3]) - 8];
            stream.ReadExactly(body);
            ms.Write(body);
            if ((h[1] & 1) != 0) break;   // EOM
        }
        data = ms.ToArray();
        return true;
    }

    void Send(TokenWriter w)
    {
        byte[] d = w.ToArray();
        var o = new MemoryStream();
        int off = 0;
        do
        {
            int n = Math.Min(packetSize - 8, d.Length - off);
            // Every packet carries the fixed SPID 51 for every session, whereas SQL Server gives
            // each session its own SPID.
            o.Write([4, (byte)(off + n == d.Length ? 1 : 0), (byte)((n + 8) >> 8), (byte)(n + 8), 0, 51, ++packetId, 0]);
            o.Write(d, off, n);
            off += n;
        } while (off < d.Length);
        stream.Write(o.GetBuffer(), 0, (int)o.Length);
    }

    static int Skip(byte[] m) =>   // length of the ALL_HEADERS block in front of a request
        m.Length >= 4 && BitConverter.ToInt32(m, 0) is int n && n >= 4 && n <= m.Length ? n : 0;

    /// <summary>
    /// TLS is never negotiated, because the reply always says encryption is not supported. SQL
    /// Server can encrypt the login or the whole connection.
    /// </summary>
    void PreLogin()
    {
        byte[][] opt = [[16, 0, 0x07, 0xD0, 0, 0], [2], [0], [], [0]];   // VERSION, ENCRYPTION=NOT_SUP, INSTOPT, THREADID, MARS off
        var w = new TokenWriter();
        int off = opt.Length * 5 + 1;
        for (int i = 0; i < opt.Length; i++) { w.U8(i); w.U8(off >> 8); w.U8(off); w.U8(0); w.U8(opt[i].Length); off += opt[i].Length; }
        w.U8(0xFF);
        foreach (var o in opt) w.Raw(o);
        Send(w);
    }

    void Login(byte[] m)
    {
        // Only the packet size and the database name are read from LOGIN7. The user name and
        // password are never checked, so any login succeeds, unlike SQL Server, which rejects
        // wrong credentials.
        int size = BitConverter.ToInt32(m, 8);
        int off = BitConverter.ToUInt16(m, 68), len = BitConverter.ToUInt16(m, 70);
        string name = Encoding.Unicode.GetString(m, off, len * 2).Trim('[', ']', ' ');
        if (name == "") name = "master";
        var w = new TokenWriter();
        try { db = new SqlEngine(Path.Combine(dir, Path.GetFileName(name) + ".db")); }
        catch (Exception e) { w.Error($"Cannot open database \"{name}\" requested by the login. {e.Message}", 4060); w.Done(0xFD, 2, 0, 0); Send(w); throw new IOException(); }
        size = size is >= 512 and <= 32767 ? size : 4096;
        w.Env(1, name, "master");
        w.EnvBytes(7, TokenWriter.Collation, []);
        w.Env(4, size.ToString(), packetSize.ToString());
        const string prog = "SqlServerStandIn";
        w.U8(0xAD); w.U16(1 + 4 + 1 + prog.Length * 2 + 4); w.U8(1); w.Raw([0x74, 0, 0, 4]); w.BStr(prog); w.Raw([16, 0, 0x07, 0xD0]);
        w.Done(0xFD, 0, 0, 0);
        Send(w);
        packetSize = size;
    }

    /// <summary>Runs a request and sends its tokens; any error becomes an ERROR token and a DONE with DONE_ERROR.</summary>
    void Respond(bool rpc, Action<Action<Result>> work)
    {
        var w = new TokenWriter();
        try
        {
            if (db == null) throw new InvalidOperationException("not logged in");
            work(r => w.Result(r, rpc ? (byte)0xFF : (byte)0xFD));
            if (rpc) { w.U8(0x79); w.I32(0); w.Done(0xFE, 0, 0, 0); }   // RETURNSTATUS 0, DONEPROC
            else w.EndBatch();
        }
        catch (Exception e)
        {
            w.Error(e.Message);
            w.Done(rpc ? (byte)0xFE : (byte)0xFD, 2, 0, 0);
        }
        Send(w);
    }

    void Rpc(byte[] m, Action<Result> emit)
    {
        var r = new ParamReader(m, Skip(m));
        int nl = r.U16();
        string proc = nl == 0xFFFF ? "#" + r.U16() : r.Str(nl);
        r.U16();   // option flags
        var names = new List<string>();
        var vals = new List<object>();
        while (r.Pos < m.Length && m[r.Pos] is not (0x80 or 0xFF or 0xFE))
        {
            names.Add(r.Str(r.U8()).TrimStart('@'));
            r.U8();   // status flags (output parameters are not sent back)
            vals.Add(r.Value());
        }
        // Only sp_executesql is run when a procedure is given by id. Any other id, such as
        // sp_prepare, which SQL Server also serves, throws NotSupportedException.
        if (proc == "#10" || proc.Trim('[', ']').Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
        {
            var p = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            for (int i = 2; i < names.Count; i++) p[names[i]] = vals[i];
            db.Execute(vals.Count > 0 ? vals[0] as string ?? "" : "", p, emit);
        }
        else if (proc.StartsWith('#')) throw new NotSupportedException($"RPC procedure id {proc[1..]} is not supported (only sp_executesql)");
        else db.CallProc(proc, names.Select((n, i) => (n == "" ? null : n, vals[i])).ToList(), emit);
    }

    void TransactionRequest(byte[] m)   // transaction-manager request, as SqlConnection.BeginTransaction sends
    {
        var r = new ParamReader(m, Skip(m));
        int req = r.U16();
        var w = new TokenWriter();
        try
        {
            // The isolation level is read and dropped, so a BeginTransaction with an isolation
            // level behaves like a plain one here, unlike SQL Server, which applies the level.
            if (req == 5) r.U8();   // isolation level
            string name = r.Pos < m.Length ? r.Str(r.U8()) : "";
            // Only begin (5), commit (7), rollback (8) and save (9) are handled. SQL Server also
            // serves the other transaction-manager requests, such as promoting a transaction or
            // getting the DTC address, which throw here.
            string sql = req switch
            {
                5 => "BEGIN TRANSACTION", 7 => "COMMIT TRANSACTION", 9 => $"SAVEPOINT \"{name}\"",
                8 => name == "" ? "ROLLBACK TRANSACTION" : $"ROLLBACK TO \"{name}\"",
                _ => throw new NotSupportedException($"transaction manager request {req} is not supported"),
            };
            db.Execute(sql, null, _ => { });
            byte[] id = BitConverter.GetBytes(req == 5 ? ++tx : tx);
            if (req == 5) w.EnvBytes(8, id, []);
            else if (req == 7 || (req == 8 && name == "")) w.EnvBytes(req == 7 ? 9 : 10, [], id);
            w.Done(0xFD, 0, 0, 0);
        }
        catch (Exception e) { w.Error(e.Message); w.Done(0xFD, 2, 0, 0); }
        Send(w);
    }
}

/// <summary>Reads RPC parameter values (TYPE_INFO followed by the value).</summary>
sealed class ParamReader(byte[] b, int pos)
{
    public int Pos = pos;
    public int U8() => b[Pos++];
    public int U16() { Pos += 2; return BitConverter.ToUInt16(b, Pos - 2); }
    public int I32() { Pos += 4; return BitConverter.ToInt32(b, Pos - 4); }
    public long I64() { Pos += 8; return BitConverter.ToInt64(b, Pos - 8); }
    public byte[] Take(int n) { Pos += n; return b[(Pos - n)..Pos]; }
    public string Str(int chars) => Encoding.Unicode.GetString(Take(chars * 2));
    static readonly DateTime Y1900 = new(1900, 1, 1);
    const string Fmt = "yyyy-MM-dd HH:mm:ss.fff";

    public object Value()
    {
        int t = U8();
        switch (t)
        {
            case 0x1F: return DBNull.Value;
            case 0x30 or 0x32: return (long)U8();
            case 0x34: return (long)(short)U16();
            case 0x38: return (long)I32();
            case 0x7F: return I64();
            case 0x3B or 0x3E or 0x3C or 0x7A or 0x3D or 0x3A: return Fixed(t, t is 0x3B or 0x7A or 0x3A ? 4 : 8);
            case 0x26 or 0x68 or 0x6D or 0x6E or 0x6F or 0x24: { U8(); int n = U8(); return n == 0 ? DBNull.Value : Fixed(t, n); }
            case 0x6A or 0x6C:   // DECIMALN / NUMERICN
            {
                U8(); U8(); int scale = U8(), n = U8();
                if (n == 0) return DBNull.Value;
                int sign = U8();
                // Decimal and numeric parameters become double here, so digits beyond a double's
                // precision are not kept. SQL Server keeps these values exact.
                double v = (double)new BigInteger(Take(n - 1), isUnsigned: true) / Math.Pow(10, scale);
                return sign == 0 ? -v : v;
            }
            case 0x28: { int n = U8(); return n == 0 ? DBNull.Value : Date3().ToString("yyyy-MM-dd"); }
            case 0x29 or 0x2A:   // TIMEN / DATETIME2N
            {
                int sc = U8(), n = U8();
                if (n == 0) return DBNull.Value;
                long ticks = 0;
                int tl = t == 0x29 ? n : n - 3;
                for (int j = 0; j < tl; j++) ticks |= (long)U8() << (8 * j);
                ticks *= (long)Math.Pow(10, 7 - sc);
                return t == 0x29 ? new TimeSpan(ticks).ToString(@"hh\:mm\:ss\.fffffff") : Date3().AddTicks(ticks).ToString(Fmt);
            }
            case 0xE7 or 0xEF or 0xA7 or 0xAF or 0xA5 or 0xAD:   // (N)VARCHAR, (N)CHAR, VARBINARY, BINARY
            {
                int max = U16();
                if (t is not (0xA5 or 0xAD)) Pos += 5;   // collation
                byte[] d;
                if (max == 0xFFFF)   // PLP: (max) types
                {
                    if (I64() == -1) d = null;
                    else { var ms = new MemoryStream(); for (int n; (n = I32()) != 0;) ms.Write(Take(n)); d = ms.ToArray(); }
                }
                else { int n = U16(); d = n == 0xFFFF ? null : Take(n); }
                return d == null ? DBNull.Value : Bytes(t, d);
            }
            case 0x63 or 0x23 or 0x22:   // NTEXT, TEXT, IMAGE
            {
                I32();
                if (t != 0x22) Pos += 5;
                int n = I32();
                return n == -1 ? DBNull.Value : Bytes(t, Take(n));
            }
            default: throw new NotSupportedException($"parameter type 0x{t:X2} is not supported");
        }
    }

    static object Bytes(int t, byte[] d) => t is 0xE7 or 0xEF or 0x63 ? Encoding.Unicode.GetString(d) : t is 0xA7 or 0xAF or 0x23 ? Encoding.Latin1.GetString(d) : d;

    DateTime Date3() => new DateTime(1, 1, 1).AddDays(U8() | U8() << 8 | U8() << 16);

    object Fixed(int t, int n) => t switch
    {
        0x26 => n switch { 1 => (long)U8(), 2 => (long)(short)U16(), 4 => (long)I32(), _ => I64() },
        0x68 => (long)U8(),
        0x3B or 0x3E or 0x6D => n == 4 ? BitConverter.ToSingle(Take(4)) : BitConverter.ToDouble(Take(8)),
        0x3C or 0x7A or 0x6E => n == 4 ? I32() / 10000.0 : ((long)I32() << 32 | (uint)I32()) / 10000.0,
        0x3D or 0x3A or 0x6F => n == 4 ? Y1900.AddDays(U16()).AddMinutes(U16()).ToString(Fmt)
                                       : Y1900.AddDays(I32()).AddMilliseconds(Math.Round((uint)I32() * 10 / 3.0)).ToString(Fmt),
        _ => new Guid(Take(16)).ToString().ToUpperInvariant(),
    };
}

/// <summary>Writes response tokens.</summary>
sealed class TokenWriter
{
    public static readonly byte[] Collation = [0x09, 0x04, 0xD0, 0x00, 0x00];   // Latin1_General_CI_AS (LCID 1033, sort id 0)
    readonly MemoryStream m = new();
    int lastDone = -1;
    enum ColumnKind { I4, I8, Bit, F8, Dec, Dt, Str, StrMax, Bin, BinMax }
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

    public void U8(int v) => m.WriteByte((byte)v);
    public void U16(int v) { U8(v); U8(v >> 8); }
    public void I32(int v) { U16(v); U16(v >> 16); }
    public void I64(long v) { I32((int)v); I32((int)(v >> 32)); }
    public void Raw(byte[] b) => m.Write(b);
    public void BStr(string s) { U8(s.Length); Raw(Encoding.Unicode.GetBytes(s)); }
    public byte[] ToArray() => m.ToArray();

    public void Done(byte token, int status, int curCmd, long count) { U8(token); lastDone = (int)m.Length; U16(status); U16(curCmd); I64(count); }

    /// <summary>Ends a SQL batch: the last DONE loses DONE_MORE, or a final DONE is added.</summary>
    public void EndBatch() { if (lastDone >= 0 && lastDone + 12 == m.Length) m.GetBuffer()[lastDone] &= 0xFE; else Done(0xFD, 0, 0, 0); }

    /// <summary>
    /// Every error is sent with severity 16, state 1 and, unless a number is given, number 50000.
    /// SQL Server's errors carry their own number, severity and state.
    /// </summary>
    public void Error(string msg, int number = 50000)
    {
        const string srv = "SqlServerStandIn";
        if (msg.Length > 4000) msg = msg[..4000];
        U8(0xAA); U16(4 + 1 + 1 + 2 + msg.Length * 2 + 1 + srv.Length * 2 + 1 + 4);
        I32(number); U8(1); U8(16); U16(msg.Length); Raw(Encoding.Unicode.GetBytes(msg)); BStr(srv); BStr(""); I32(1);
    }

    public void Env(int type, string nv, string ov) { U8(0xE3); U16(3 + 2 * (nv.Length + ov.Length)); U8(type); BStr(nv); BStr(ov); }
    public void EnvBytes(int type, byte[] nv, byte[] ov) { U8(0xE3); U16(3 + nv.Length + ov.Length); U8(type); U8(nv.Length); Raw(nv); U8(ov.Length); Raw(ov); }

    /// <summary>A result set as COLMETADATA, ROWs and DONE (count); a bare count as DONE.</summary>
    public void Result(Result r, byte doneToken)
    {
        if (r.Rows == null) { Done(doneToken, 0x11, 0xC3, r.Count); return; }   // DONE_MORE | DONE_COUNT
        int n = r.Names.Length;
        var k = new ColumnKind[n];
        var scale = new byte[n];
        U8(0x81); U16(n);
        for (int i = 0; i < n; i++)
        {
            k[i] = Kind(r, i, out byte prec, out scale[i]);
            I32(0); U16(0x0009);   // user type; flags: nullable, updateability unknown
            switch (k[i])
            {
                case ColumnKind.I4 or ColumnKind.I8: U8(0x26); U8(k[i] == ColumnKind.I4 ? 4 : 8); break;
                case ColumnKind.Bit: U8(0x68); U8(1); break;
                case ColumnKind.F8: U8(0x6D); U8(8); break;
                case ColumnKind.Dec: U8(0x6A); U8(17); U8(prec); U8(scale[i]); break;
                case ColumnKind.Dt: U8(0x6F); U8(8); break;
                case ColumnKind.Str or ColumnKind.StrMax: U8(0xE7); U16(k[i] == ColumnKind.Str ? 8000 : 0xFFFF); Raw(Collation); break;
                default: U8(0xA5); U16(k[i] == ColumnKind.Bin ? 8000 : 0xFFFF); break;
            }
            string name = r.Names[i].Length > 128 ? r.Names[i][..128] : r.Names[i];
            BStr(name);
        }
        foreach (var row in r.Rows)
        {
            U8(0xD1);
            for (int i = 0; i < n; i++) Value(k[i], scale[i], row[i]);
        }
        Done(doneToken, 0x11, 0xC1, r.Rows.Count);
    }

    static ColumnKind Kind(Result r, int i, out byte prec, out byte scale)
    {
        string d = r.Decl[i].ToLowerInvariant();
        var dm = System.Text.RegularExpressions.Regex.Match(d, @"^\s*(decimal|numeric|money|smallmoney)\s*(?:\(\s*(\d+)\s*(?:,\s*(\d+))?)?");
        bool money = dm.Groups[1].Value.EndsWith("money");
        prec = (byte)(dm.Groups[2].Success ? Math.Clamp(int.Parse(dm.Groups[2].Value), 1, 38) : money ? 19 : 18);
        scale = (byte)Math.Min(dm.Groups[3].Success ? int.Parse(dm.Groups[3].Value) : money ? 4 : 0, Math.Min((int)prec, 28));
        bool str = false, bin = false, lng = false, dbl = false, i32 = true, bits = true, dates = true, big = false;
        int maxStr = 0, maxBin = 0;
        foreach (var row in r.Rows)
        {
            object v = row[i];
            if (v is DBNull) continue;
            if (v is long l) { lng = true; i32 &= l is >= int.MinValue and <= int.MaxValue; bits &= l is 0 or 1; }
            else if (v is double x) { dbl = true; big |= !(Math.Abs(x) < 7.9e28); }
            else if (v is string t) { str = true; dates &= DateTime.TryParse(t, Inv, DateTimeStyles.None, out _); }
            else if (v is byte[] b) { bin = true; maxBin = Math.Max(maxBin, b.Length); }
            maxStr = Math.Max(maxStr, Text(v).Length);
        }
        if (!str && !bin && !lng && !dbl)   // no values: go by the declared type, else nvarchar
            return dm.Success ? ColumnKind.Dec : d.Contains("bigint") ? ColumnKind.I8 : d.Contains("int") ? ColumnKind.I4 : d.StartsWith("bit") ? ColumnKind.Bit
                : d.Contains("real") || d.Contains("floa") || d.Contains("doub") ? ColumnKind.F8 : d.Contains("date") ? ColumnKind.Dt
                : d.Contains("binary") || d.Contains("blob") || d.Contains("image") ? ColumnKind.Bin : ColumnKind.Str;
        if (bin && !str && !lng && !dbl) return maxBin > 8000 ? ColumnKind.BinMax : ColumnKind.Bin;
        if (!str && !bin) return dm.Success && !big ? ColumnKind.Dec : dbl ? ColumnKind.F8 : d.StartsWith("bit") && bits ? ColumnKind.Bit : i32 ? ColumnKind.I4 : ColumnKind.I8;
        if (!bin && !lng && !dbl && dates && d.Contains("date")) return ColumnKind.Dt;
        return maxStr > 4000 ? ColumnKind.StrMax : ColumnKind.Str;
    }

    static string Text(object v) => v is byte[] b ? "0x" + Convert.ToHexString(b) : Convert.ToString(v, Inv);

    void Value(ColumnKind k, byte scale, object v)
    {
        bool nul = v is null or DBNull;
        if (nul && k < ColumnKind.Str) { U8(0); return; }
        switch (k)
        {
            case ColumnKind.I4: U8(4); I32(Convert.ToInt32(v)); break;
            case ColumnKind.I8: U8(8); I64(Convert.ToInt64(v)); break;
            case ColumnKind.Bit: U8(1); U8(Convert.ToInt64(v) != 0 ? 1 : 0); break;
            case ColumnKind.F8: U8(8); I64(BitConverter.DoubleToInt64Bits(Convert.ToDouble(v))); break;
            case ColumnKind.Dec:
            {
                var bits = decimal.GetBits(Math.Round(Convert.ToDecimal(v, Inv), scale));
                var mag = ((BigInteger)(uint)bits[2] << 64 | (BigInteger)(uint)bits[1] << 32 | (uint)bits[0]) * BigInteger.Pow(10, scale - ((bits[3] >> 16) & 0xFF));
                var b = new byte[16];
                mag.ToByteArray(isUnsigned: true).CopyTo(b, 0);
                U8(17); U8(bits[3] < 0 ? 0 : 1); Raw(b);
                break;
            }
            case ColumnKind.Dt:
            {
                var t = DateTime.Parse((string)v, Inv);
                int days = (t.Date - new DateTime(1900, 1, 1)).Days;
                long ticks = (long)Math.Round(t.TimeOfDay.TotalMilliseconds * 0.3);
                if (ticks >= 300L * 86400) { days++; ticks = 0; }
                U8(8); I32(days); I32((int)ticks);
                break;
            }
            case ColumnKind.Str or ColumnKind.Bin:
            {
                if (nul) { U16(0xFFFF); break; }
                byte[] b = k == ColumnKind.Bin ? (byte[])v : Encoding.Unicode.GetBytes(Text(v));
                U16(b.Length); Raw(b);
                break;
            }
            default:   // PLP: total length, one chunk, terminator
            {
                if (nul) { I64(-1); break; }
                byte[] b = k == ColumnKind.BinMax ? (byte[])v : Encoding.Unicode.GetBytes(Text(v));
                I64(b.Length);
                if (b.Length > 0) { I32(b.Length); Raw(b); }
                I32(0);
                break;
            }
        }
    }
}
