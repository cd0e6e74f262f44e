// Stand-in for SQL Server for local runs and tests: the TDS 7.4 side (prelogin, login, batches, RPC, transactions).
using System.Net.Sockets;
using System.Numerics;
using System.Text;

namespace SqlServerStandIn;

sealed class Buf
{
    readonly MemoryStream ms = new();
    public int Length => (int)ms.Length;
    public byte[] ToArray() => ms.ToArray();
    public Buf U8(int v) { ms.WriteByte((byte)v); return this; }
    public Buf U16(int v) => U8(v).U8(v >> 8);
    public Buf I32(int v) => Bytes(BitConverter.GetBytes(v));
    public Buf U32(uint v) => Bytes(BitConverter.GetBytes(v));
    public Buf U64(ulong v) => Bytes(BitConverter.GetBytes(v));
    public Buf Bytes(byte[] b) { ms.Write(b, 0, b.Length); return this; }
    public Buf BVar(string s) { s = s.Length > 255 ? s.Substring(0, 255) : s; return U8(s.Length).Bytes(Encoding.Unicode.GetBytes(s)); }
    public Buf UsVar(string s) => U16(s.Length).Bytes(Encoding.Unicode.GetBytes(s));
    public Buf Token(byte tok, Buf body) => U8(tok).U16(body.Length).Bytes(body.ToArray());
}

sealed class Rd
{
    readonly byte[] b; public int P;
    public Rd(byte[] data) { b = data; }
    public bool More => P < b.Length;
    public byte U8() => b[P++];
    public ushort U16() { P += 2; return BitConverter.ToUInt16(b, P - 2); }
    public int I32() { P += 4; return BitConverter.ToInt32(b, P - 4); }
    public uint U32() { P += 4; return BitConverter.ToUInt32(b, P - 4); }
    public ulong U64() { P += 8; return BitConverter.ToUInt64(b, P - 8); }
    public byte[] Bytes(int n) { var r = new byte[n]; Array.Copy(b, P, r, 0, n); P += n; return r; }
    public string Utf16(int chars) => Encoding.Unicode.GetString(Bytes(chars * 2));
    public void SkipAllHeaders() { if (b.Length - P >= 4) { uint total = BitConverter.ToUInt32(b, P); if (total >= 4 && total <= b.Length - P) P += (int)total; } }
}

sealed class TdsSession
{
    static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };   // SQL_Latin1_General_CP1_CI_AS
    static int spids = 50;
    readonly TcpClient client; readonly NetworkStream ns; readonly Store store;
    readonly int spid = Interlocked.Increment(ref spids);
    DbSession db;
    int packetSize = 4096, nextPacketSize; byte packetId;

    public TdsSession(TcpClient c, Store s) { client = c; ns = c.GetStream(); store = s; c.NoDelay = true; }

    public void Run()
    {
        try
        {
            db = new DbSession(store);
            while (ReadMessage() is var (type, status, data))
            {
                // A reset is handled only by ending any open transaction as a rollback, as
                // TransactionManager does for request 8; SQL Server's reset also clears other
                // session state such as SET options and temporary tables.
                if ((status & 0x08) != 0) db.End(false);    // RESETCONNECTION
                var b = new Buf();
                try
                {
                    switch (type)
                    {
                        case 0x12: PreLogin(b); break;
                        case 0x10: Login(b, data); break;
                        case 0x01: SqlBatch(b, data); break;
                        case 0x03: Rpc(b, data); break;
                        case 0x0E: TransactionManager(b, data); break;
                        // An attention is answered with a DONE carrying the attention flag and
                        // cancels nothing, since each request has already run to completion before
                        // the next message is read.
                        case 0x06: Done(b, 0xFD, 0x20, 0, 0); break;
                        default: throw new SqlError(50000, "Unsupported TDS packet type " + type);
                    }
                }
                catch (SqlError e) { b = new Buf(); Error(b, e); Done(b, 0xFD, 2, 0, 0); }
                Send(b);
                if (nextPacketSize > 0) (packetSize, nextPacketSize) = (nextPacketSize, 0);
            }
        }
        catch (Exception e) when (e is IOException or EndOfStreamException or SocketException) { }
        catch (Exception e) { Console.Error.WriteLine("session error: " + e); }
        finally { db?.Dispose(); client.Close(); }
    }

    (byte, byte, byte[])? ReadMessage()
    {
        var body = new MemoryStream(); var hdr = new byte[8]; byte type = 0, first = 0; bool any = false;
        while (true)
        {
            if (!ReadExact(hdr)) return null;
            if (!any) { type = hdr[0]; first = hdr[1]; any = true; }
            var chunk = new byte[((hdr[2] << 8) | hdr[3]) - 8];
            if (!ReadExact(chunk)) return null;
            body.Write(chunk);
            if ((hdr[1] & 1) != 0) return (type, first, body.ToArray());
        }
    }

    bool ReadExact(byte[] buf)
    {
        for (int off = 0; off < buf.Length;) { int n = ns.Read(buf, off, buf.Length - off); if (n <= 0) return false; off += n; }
        return true;
    }

    void Send(Buf b)    // as tabular result packets (type 4)
    {
        var data = b.ToArray(); int max = packetSize - 8, off = 0;
        do
        {
            int n = Math.Min(max, data.Length - off);
            var pkt = new byte[n + 8];
            pkt[0] = 4; pkt[1] = (byte)(off + n >= data.Length ? 1 : 0);
            pkt[2] = (byte)((n + 8) >> 8); pkt[3] = (byte)(n + 8); pkt[4] = (byte)(spid >> 8); pkt[5] = (byte)spid; pkt[6] = ++packetId;
            Array.Copy(data, off, pkt, 8, n);
            ns.Write(pkt, 0, pkt.Length);
            off += n;
        } while (off < data.Length);
    }

    // ---------- login ----------
    static void PreLogin(Buf b)
    {
        // VERSION, ENCRYPTION (NOT_SUP), INSTOPT, MARS; option table is 4*5+1 = 21 bytes.
        b.U8(0).U8(0).U8(21).U8(0).U8(6).U8(1).U8(0).U8(27).U8(0).U8(1).U8(2).U8(0).U8(28).U8(0).U8(1).U8(4).U8(0).U8(29).U8(0).U8(1).U8(0xFF);
        // ENCRYPTION is answered as not supported, so a client that requires encryption fails at
        // login, where SQL Server can negotiate TLS.
        b.U8(15).U8(0).U8(0x07).U8(0xD0).U16(0).U8(2).U8(0).U8(0);
    }

    void Login(Buf b, byte[] d)
    {
        // No credentials are checked: only the packet size and database name are read, so any user
        // name and password log in, and the database is reported without checking that it exists.
        int requested = BitConverter.ToInt32(d, 8);
        string Field(int off) => Encoding.Unicode.GetString(d, BitConverter.ToUInt16(d, off), BitConverter.ToUInt16(d, off + 2) * 2);
        string database = Field(68); if (database == "") database = "master";
        EnvChange(b, 1, database, "master");
        b.Token(0xE3, new Buf().U8(7).U8(5).Bytes(Collation).U8(0));
        EnvChange(b, 2, "us_english", "");
        var ack = new Buf().U8(1).U8(0x74).U8(0).U8(0).U8(4).BVar("Microsoft SQL Server").U8(15).U8(0).U8(0x07).U8(0xD0);
        b.Token(0xAD, ack);
        int size = requested >= 512 && requested <= 32767 ? requested : 4096;
        EnvChange(b, 4, size.ToString(), packetSize.ToString());
        Done(b, 0xFD, 0, 0, 0);
        nextPacketSize = size;
    }

    static void EnvChange(Buf b, int type, string nv, string ov) => b.Token(0xE3, new Buf().U8(type).BVar(nv).BVar(ov));

    // ---------- requests ----------
    void SqlBatch(Buf b, byte[] d)
    {
        var rd = new Rd(d); rd.SkipAllHeaders();
        string sql = Encoding.Unicode.GetString(d, rd.P, d.Length - rd.P);
        var results = new List<StmtResult>();
        SqlError err = Execute(sql, new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase), results);
        WriteResults(b, results, err, false);
    }

    /// <summary>One RPC per request: sp_executesql (procedure id 10), which SqlClient sends for a command with parameters.</summary>
    void Rpc(Buf b, byte[] d)
    {
        var rd = new Rd(d); rd.SkipAllHeaders();
        int nl = rd.U16(); int procId = nl == 0xFFFF ? rd.U16() : -1;
        if (procId != 10) throw new SqlError(2812, nl == 0xFFFF ? $"Could not find stored procedure id {procId}." : $"Could not find stored procedure '{rd.Utf16(nl)}'.");
        rd.U16();
        var ps = new List<(string Name, object Value)>();
        while (rd.More)
        {
            // The status byte is skipped, so output parameters are never sent back, unlike SQL
            // Server, which returns their values after the call.
            string name = rd.Utf16(rd.U8()); rd.U8();
            ps.Add((name, ReadValue(rd, ReadTypeInfo(rd))));
        }
        var prm = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        foreach (var (n, v) in ps.Skip(2))
            prm[n] = v switch { DateTime dt => TSqlRewriter.Canon(dt), decimal m => (double)m, _ => v };
        var results = new List<StmtResult>();
        WriteResults(b, results, Execute((string)ps[0].Value, prm, results), true);
    }

    SqlError Execute(string sql, Dictionary<string, object> prm, List<StmtResult> results)
    {
        try { db.Batch(sql, prm, results); return null; }
        catch (SqlError e) { return e; }
        catch (Exception e) { return new SqlError(50000, e.InnerException?.Message ?? e.Message); }
    }

    void TransactionManager(Buf b, byte[] d)
    {
        var rd = new Rd(d); rd.SkipAllHeaders();
        int req = rd.U16();
        switch (req)
        {
            // The isolation level and transaction name in a begin request are ignored, where SQL
            // Server applies them.
            case 5: EnvTx(b, 8, db.Begin()); break;
            case 7: case 8:
                {
                    var old = db.End(req == 7);
                    if (old != null) EnvTx(b, req == 7 ? 9 : 10, old);
                    break;
                }
            default: throw new SqlError(50000, "Unsupported transaction manager request " + req);
        }
        Done(b, 0xFD, 0, 0, 0);
    }

    static void EnvTx(Buf b, int type, byte[] desc) =>
        b.Token(0xE3, type == 8 ? new Buf().U8(8).U8(8).Bytes(desc).U8(0) : new Buf().U8(type).U8(0).U8(8).Bytes(desc));

    // ---------- results ----------
    static void WriteResults(Buf b, List<StmtResult> results, SqlError err, bool proc)
    {
        byte tok = proc ? (byte)0xFF : (byte)0xFD;
        for (int k = 0; k < results.Count; k++)
        {
            var r = results[k];
            int more = k == results.Count - 1 && err == null && !proc ? 0 : 1;
            if (r.Cols != null)
            {
                ColMetadata(b, r.Cols);
                foreach (var row in r.Rows) { b.U8(0xD1); for (int i = 0; i < row.Length; i++) Value(b, r.Cols[i], row[i]); }
            }
            int cmd = r.Kind switch { StmtKind.Select => 0xC1, StmtKind.Insert => 0xC3, StmtKind.Delete => 0xC4, StmtKind.Update => 0xC5, _ => 0 };
            Done(b, tok, more | (r.HasCount ? 0x10 : 0), cmd, r.Count);
        }
        if (err != null) Error(b, err);
        if (proc) { b.U8(0x79).I32(err == null ? 0 : -6); Done(b, 0xFE, err != null ? 2 : 0, 0, 0); }
        else if (err != null) Done(b, 0xFD, 2, 0, 0);
        else if (results.Count == 0) Done(b, 0xFD, 0, 0, 0);
    }

    static void Done(Buf b, byte tok, int status, int cmd, long count) => b.U8(tok).U16(status).U16(cmd).U64((ulong)count);

    static void Error(Buf b, SqlError e)
    {
        Console.Error.WriteLine($"error {e.Number}: {e.Message}");
        // Every error goes out with state 1 and severity 16, whatever its number, where SQL Server
        // sends each error's own severity.
        b.Token(0xAA, new Buf().I32(e.Number).U8(1).U8(16).UsVar(e.Message).BVar("SqlServerStandIn").BVar("").I32(1));
    }

    static void ColMetadata(Buf b, List<ColInfo> cols)
    {
        b.U8(0x81).U16(cols.Count);
        foreach (var c in cols)
        {
            // Every column is flagged nullable with user type 0, where SQL Server reports each
            // column's real nullability.
            b.U32(0).U16(0x0001);
            switch (c.T)
            {
                case CT.Int: b.U8(0x26).U8(4); break;
                case CT.BigInt: b.U8(0x26).U8(8); break;
                case CT.Bit: b.U8(0x68).U8(1); break;
                case CT.Float: b.U8(0x6D).U8(8); break;
                case CT.Dec: b.U8(0x6A).U8(DecSize(c.Prec) + 1).U8(c.Prec).U8(c.Scale); break;
                case CT.DateTime: b.U8(0x6F).U8(8); break;
                case CT.NVar: b.U8(0xE7).U16(c.Len < 0 ? 0xFFFF : Math.Max(1, c.Len) * 2).Bytes(Collation); break;
            }
            b.BVar(c.Name);
        }
    }

    static int DecSize(int prec) => prec <= 9 ? 4 : prec <= 19 ? 8 : prec <= 28 ? 12 : 16;

    static void Value(Buf b, ColInfo c, object v)
    {
        if (v == null)
        {
            if (c.T == CT.NVar) { if (c.Len < 0) b.U64(ulong.MaxValue); else b.U16(0xFFFF); }
            else b.U8(0);
            return;
        }
        switch (c.T)
        {
            case CT.Int: b.U8(4).I32((int)ToLong(v)); break;
            case CT.BigInt: b.U8(8).Bytes(BitConverter.GetBytes(ToLong(v))); break;
            case CT.Bit: b.U8(1).U8(ToLong(v) != 0 ? 1 : 0); break;
            case CT.Float: b.U8(8).Bytes(BitConverter.GetBytes(Convert.ToDouble(v))); break;
            case CT.Dec:
                {
                    decimal d = Math.Round(ToDec(v), c.Scale);
                    var mag = BigInteger.Abs(new BigInteger(d * (decimal)Math.Pow(10, c.Scale)));
                    var bytes = new byte[DecSize(c.Prec)]; var mb = mag.ToByteArray(isUnsigned: true);
                    Array.Copy(mb, bytes, Math.Min(mb.Length, bytes.Length));
                    b.U8(bytes.Length + 1).U8(d < 0 ? 0 : 1).Bytes(bytes); break;
                }
            case CT.DateTime:
                {
                    // Text that is not a date is sent as NULL rather than raising a conversion
                    // error as SQL Server does.
                    if (!TSqlRewriter.TryParseDate(v, out var dt)) { b.U8(0); break; }
                    int days = (int)(dt.Date - new DateTime(1900, 1, 1)).TotalDays;
                    uint ticks = (uint)Math.Min(25919999, Math.Round(dt.TimeOfDay.TotalMilliseconds * 0.3));
                    b.U8(8).I32(days).U32(ticks); break;
                }
            case CT.NVar:
                {
                    var bytes = Encoding.Unicode.GetBytes(Engine.Str(v));
                    if (c.Len >= 0) { b.U16(bytes.Length).Bytes(bytes); break; }
                    Plp(b, bytes); break;
                }
        }
    }

    static void Plp(Buf b, byte[] bytes) { b.U64((ulong)bytes.Length); if (bytes.Length > 0) b.U32((uint)bytes.Length).Bytes(bytes); b.U32(0); }

    static long ToLong(object v) => v switch
    {
        long l => l, double d => (long)d, string s => (long)double.Parse(s, System.Globalization.CultureInfo.InvariantCulture), _ => Convert.ToInt64(v),
    };
    static decimal ToDec(object v) => v is string s ? decimal.Parse(s, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture) : Convert.ToDecimal(v);

    // ---------- RPC parameter values ----------
    // The SqlDbTypes the project passes: Int (intn), Decimal (numericn), DateTime (datetimen), NVarChar (nvarchar, PLP beyond 4000).
    record struct TypeInfo(byte Type, int MaxLen, byte Scale);

    static TypeInfo ReadTypeInfo(Rd r)
    {
        byte t = r.U8();
        switch (t)
        {
            case 0x26: case 0x6F: return new(t, r.U8(), 0);
            case 0x6C: { int ml = r.U8(); r.U8(); return new(t, ml, r.U8()); }
            case 0xE7: { int ml = r.U16(); r.Bytes(5); return new(t, ml, 0); }
        }
        throw new SqlError(50000, $"Unsupported parameter type 0x{t:X2}");
    }

    static object ReadValue(Rd r, TypeInfo ti)
    {
        switch (ti.Type)
        {
            case 0x26: return r.U8() == 0 ? null : (long)r.I32();
            case 0x6F: return r.U8() == 0 ? null : new DateTime(1900, 1, 1).AddDays(r.I32()).AddMilliseconds(Math.Round(r.U32() / 0.3));
            case 0x6C:
                {
                    int n = r.U8(); if (n == 0) return null;
                    bool pos = r.U8() == 1;
                    var mag = new BigInteger(r.Bytes(n - 1), isUnsigned: true);
                    decimal d = (decimal)mag / (decimal)Math.Pow(10, ti.Scale);
                    return pos ? d : -d;
                }
        }
        byte[] data;
        if (ti.MaxLen == 0xFFFF)
        {
            ulong total = r.U64(); if (total == ulong.MaxValue) return null;
            var ms = new MemoryStream(); uint chunk;
            while ((chunk = r.U32()) != 0) ms.Write(r.Bytes((int)chunk));
            data = ms.ToArray();
        }
        else { int n = r.U16(); if (n == 0xFFFF) return null; data = r.Bytes(n); }
        return Encoding.Unicode.GetString(data);
    }
}
