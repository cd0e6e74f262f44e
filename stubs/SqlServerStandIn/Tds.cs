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
    public Rd(byte[] data, int p = 0) { b = data; P = p; }
    public bool More => P < b.Length;
    public byte Peek => b[P];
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
                if ((status & 0x08) != 0 && (status & 0x10) == 0) db.End(false);    // RESETCONNECTION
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
                        case 0x06: Done(b, 0xFD, 0x20, 0, 0); break;
                        default: throw new SqlError(50000, "Unsupported TDS packet type " + type);
                    }
                }
                catch (SqlError e) { b = new Buf(); Error(b, e); Done(b, 0xFD, 2, 0, 0); }
                Send(b, 4);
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

    void Send(Buf b, byte type)
    {
        var data = b.ToArray(); int max = packetSize - 8, off = 0;
        do
        {
            int n = Math.Min(max, data.Length - off);
            var pkt = new byte[n + 8];
            pkt[0] = type; pkt[1] = (byte)(off + n >= data.Length ? 1 : 0);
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
        b.U8(15).U8(0).U8(0x07).U8(0xD0).U16(0).U8(2).U8(0).U8(0);
    }

    void Login(Buf b, byte[] d)
    {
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
        SqlError err = Execute(sql, new Dictionary<string, Param>(StringComparer.OrdinalIgnoreCase), results);
        WriteResults(b, results, err, false, false);
    }

    void Rpc(Buf b, byte[] d)
    {
        var rd = new Rd(d); rd.SkipAllHeaders();
        while (rd.More)
        {
            int nl = rd.U16(); int procId = 0; string proc = null;
            if (nl == 0xFFFF) procId = rd.U16(); else proc = rd.Utf16(nl);
            rd.U16();
            var ps = new List<(string Name, object Value)>();
            while (rd.More && rd.Peek != 0xFF && rd.Peek != 0xFE)
            {
                string name = rd.Utf16(rd.U8()); rd.U8();
                ps.Add((name, ReadValue(rd, ReadTypeInfo(rd))));
            }
            bool moreRpc = rd.More; if (moreRpc) rd.U8();
            var results = new List<StmtResult>(); SqlError err;
            if (procId == 10 || proc != null && proc.TrimStart('[').Replace("sys.", "").Replace("dbo.", "").TrimEnd(']').Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
            {
                var prm = new Dictionary<string, Param>(StringComparer.OrdinalIgnoreCase);
                foreach (var (n, v) in ps.Skip(2))
                    prm[n.StartsWith('@') ? n : "@" + n] = new Param
                    {
                        IsString = v is string,
                        Value = v switch
                        {
                            DateTime dt => TSqlRewriter.Canon(dt), bool bo => bo ? 1L : 0L, decimal m => (double)m,
                            Guid g => g.ToString().ToUpperInvariant(), _ => v,
                        },
                    };
                err = ps.Count > 0 && ps[0].Value is string stmt ? Execute(stmt, prm, results) : new SqlError(214, "Procedure expects parameter '@statement' of type 'ntext/nchar/nvarchar'.");
            }
            else err = new SqlError(2812, $"Could not find stored procedure '{proc ?? procId.ToString()}'.");
            WriteResults(b, results, err, true, moreRpc);
        }
    }

    SqlError Execute(string sql, Dictionary<string, Param> prm, List<StmtResult> results)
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
            case 5: EnvTx(b, 8, db.Begin()); break;
            case 7: case 8:
                {
                    rd.Utf16(rd.U8());
                    int flags = rd.More ? rd.U8() : 0;
                    var old = db.End(req == 7);
                    if (old != null) EnvTx(b, req == 7 ? 9 : 10, old);
                    if ((flags & 1) != 0) EnvTx(b, 8, db.Begin());
                    break;
                }
            case 9: break;     // save point: accepted, not kept
            default: throw new SqlError(50000, "Unsupported transaction manager request " + req);
        }
        Done(b, 0xFD, 0, 0, 0);
    }

    static void EnvTx(Buf b, int type, byte[] desc) =>
        b.Token(0xE3, type == 8 ? new Buf().U8(8).U8(8).Bytes(desc).U8(0) : new Buf().U8(type).U8(0).U8(8).Bytes(desc));

    // ---------- results ----------
    static void WriteResults(Buf b, List<StmtResult> results, SqlError err, bool proc, bool moreRpc)
    {
        byte tok = proc ? (byte)0xFF : (byte)0xFD;
        for (int k = 0; k < results.Count; k++)
        {
            var r = results[k];
            int more = k == results.Count - 1 && err == null && !proc ? 0 : 1;
            if (r.TxDescriptor != null) { EnvTx(b, r.Kind == StmtKind.Begin ? 8 : r.Kind == StmtKind.Commit ? 9 : 10, r.TxDescriptor); Done(b, tok, more, 0, 0); continue; }
            if (r.Cols != null)
            {
                ColMetadata(b, r.Cols);
                foreach (var row in r.Rows) { b.U8(0xD1); for (int i = 0; i < row.Length; i++) Value(b, r.Cols[i], row[i]); }
            }
            int cmd = r.Kind switch { StmtKind.Select => 0xC1, StmtKind.Insert => 0xC3, StmtKind.Delete => 0xC4, StmtKind.Update => 0xC5, _ => 0 };
            Done(b, tok, more | (r.HasCount ? 0x10 : 0), cmd, r.Count);
        }
        if (err != null) Error(b, err);
        if (proc) { b.U8(0x79).I32(err == null ? 0 : -6); Done(b, 0xFE, (moreRpc ? 1 : 0) | (err != null ? 2 : 0), 0, 0); }
        else if (err != null) Done(b, 0xFD, 2, 0, 0);
        else if (results.Count == 0) Done(b, 0xFD, 0, 0, 0);
    }

    static void Done(Buf b, byte tok, int status, int cmd, long count) => b.U8(tok).U16(status).U16(cmd).U64((ulong)count);

    static void Error(Buf b, SqlError e)
    {
        Console.Error.WriteLine($"error {e.Number}: {e.Message}");
        b.Token(0xAA, new Buf().I32(e.Number).U8(1).U8(16).UsVar(e.Message).BVar("SqlServerStandIn").BVar("").I32(1));
    }

    static void ColMetadata(Buf b, List<ColInfo> cols)
    {
        b.U8(0x81).U16(cols.Count);
        foreach (var c in cols)
        {
            b.U32(0).U16(0x0001);
            switch (c.T)
            {
                case CT.Int: b.U8(0x26).U8(4); break;
                case CT.BigInt: b.U8(0x26).U8(8); break;
                case CT.Bit: b.U8(0x68).U8(1); break;
                case CT.Float: b.U8(0x6D).U8(8); break;
                case CT.Money: b.U8(0x6E).U8(8); break;
                case CT.Dec: b.U8(0x6A).U8(DecSize(c.Prec) + 1).U8(c.Prec).U8(c.Scale); break;
                case CT.DateTime: b.U8(0x6F).U8(8); break;
                case CT.NVar: b.U8(0xE7).U16(c.Len < 0 ? 0xFFFF : Math.Max(1, c.Len) * 2).Bytes(Collation); break;
                case CT.Bin: b.U8(0xA5).U16(0xFFFF); break;
            }
            b.BVar(c.Name);
        }
    }

    static int DecSize(int prec) => prec <= 9 ? 4 : prec <= 19 ? 8 : prec <= 28 ? 12 : 16;

    static void Value(Buf b, ColInfo c, object v)
    {
        if (v == null)
        {
            if (c.T == CT.NVar || c.T == CT.Bin) { if (c.Len < 0 || c.T == CT.Bin) b.U64(ulong.MaxValue); else b.U16(0xFFFF); }
            else b.U8(0);
            return;
        }
        switch (c.T)
        {
            case CT.Int: b.U8(4).I32((int)ToLong(v)); break;
            case CT.BigInt: b.U8(8).Bytes(BitConverter.GetBytes(ToLong(v))); break;
            case CT.Bit: b.U8(1).U8(ToLong(v) != 0 ? 1 : 0); break;
            case CT.Float: b.U8(8).Bytes(BitConverter.GetBytes(Convert.ToDouble(v is string s ? double.Parse(s, System.Globalization.CultureInfo.InvariantCulture) : v))); break;
            case CT.Money: { long m = (long)Math.Round(ToDec(v) * 10000m); b.U8(8).I32((int)(m >> 32)).U32((uint)m); break; }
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
                    if (!Engine.TryDate(v, out var dt)) { b.U8(0); break; }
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
            case CT.Bin: Plp(b, v as byte[] ?? Encoding.UTF8.GetBytes(Engine.Str(v))); break;
        }
    }

    static void Plp(Buf b, byte[] bytes) { b.U64((ulong)bytes.Length); if (bytes.Length > 0) b.U32((uint)bytes.Length).Bytes(bytes); b.U32(0); }

    static long ToLong(object v) => v switch
    {
        long l => l, double d => (long)d, string s => (long)double.Parse(s, System.Globalization.CultureInfo.InvariantCulture), _ => Convert.ToInt64(v),
    };
    static decimal ToDec(object v) => v is string s ? decimal.Parse(s, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture) : Convert.ToDecimal(v);

    // ---------- RPC parameter values ----------
    record struct TypeInfo(byte Type, int MaxLen, byte Prec, byte Scale);

    static TypeInfo ReadTypeInfo(Rd r)
    {
        byte t = r.U8();
        switch (t)
        {
            case 0x26: case 0x68: case 0x6D: case 0x6E: case 0x6F: case 0x24: return new(t, r.U8(), 0, 0);
            case 0x6A: case 0x6C: return new(t, r.U8(), r.U8(), r.U8());
            case 0x29: case 0x2A: case 0x2B: return new(t, 0, 0, r.U8());
            case 0xA7: case 0xAF: case 0xE7: case 0xEF: { int ml = r.U16(); r.Bytes(5); return new(t, ml, 0, 0); }
            case 0xA5: case 0xAD: return new(t, r.U16(), 0, 0);
            case 0x23: case 0x63: { int ml = r.I32(); r.Bytes(5); return new(t, ml, 0, 0); }
            case 0x22: return new(t, r.I32(), 0, 0);
            case 0xF1: if (r.U8() != 0) { r.Utf16(r.U8()); r.Utf16(r.U8()); r.Utf16(r.U16()); } return new(t, 0xFFFF, 0, 0);
            case 0x1F: case 0x30: case 0x32: case 0x34: case 0x38: case 0x7F: case 0x3A: case 0x3B: case 0x3C: case 0x3D: case 0x3E: case 0x7A: case 0x28:
                return new(t, 0, 0, 0);
        }
        throw new SqlError(50000, $"Unsupported parameter type 0x{t:X2}");
    }

    static object ReadValue(Rd r, TypeInfo ti)
    {
        var epoch = new DateTime(1900, 1, 1);
        object Fixed(byte t, int len) => (t, len) switch
        {
            (0x26 or 0x30 or 0x34 or 0x38 or 0x7F, 1) => (long)r.U8(),
            (0x26 or 0x30 or 0x34 or 0x38 or 0x7F, 2) => (long)(short)r.U16(),
            (0x26 or 0x30 or 0x34 or 0x38 or 0x7F, 4) => (long)r.I32(),
            (0x26 or 0x30 or 0x34 or 0x38 or 0x7F, 8) => (long)r.U64(),
            (0x68 or 0x32, _) => r.U8() != 0,
            (0x6D or 0x3B or 0x3E, 4) => (double)BitConverter.ToSingle(r.Bytes(4)),
            (0x6D or 0x3B or 0x3E, 8) => BitConverter.ToDouble(r.Bytes(8)),
            (0x6E or 0x3C or 0x7A, 4) => r.I32() / 10000m,
            (0x6E or 0x3C or 0x7A, 8) => (((long)r.I32() << 32) | r.U32()) / 10000m,
            (0x6F or 0x3A or 0x3D, 4) => epoch.AddDays(r.U16()).AddMinutes(r.U16()),
            (0x6F or 0x3A or 0x3D, 8) => epoch.AddDays(r.I32()).AddMilliseconds(Math.Round(r.U32() / 0.3)),
            (0x24, 16) => new Guid(r.Bytes(16)),
            _ => throw new SqlError(50000, $"Bad length {len} for type 0x{t:X2}"),
        };
        long Time(int n, byte scale) { var bs = r.Bytes(n); long v = 0; for (int i = n - 1; i >= 0; i--) v = (v << 8) | bs[i]; return v * (long)Math.Pow(10, 7 - scale); }
        DateTime Date() { var bs = r.Bytes(3); return new DateTime(1, 1, 1).AddDays(bs[0] | bs[1] << 8 | bs[2] << 16); }
        string Text(byte t, byte[] bs) => t is 0xE7 or 0xEF or 0x63 or 0xF1 ? Encoding.Unicode.GetString(bs) : Encoding.Latin1.GetString(bs);
        switch (ti.Type)
        {
            case 0x1F: return null;
            case 0x30: return Fixed(0x30, 1);
            case 0x32: return Fixed(0x32, 1);
            case 0x34: return Fixed(0x34, 2);
            case 0x38: case 0x3A: case 0x3B: case 0x7A: return Fixed(ti.Type, 4);
            case 0x7F: case 0x3C: case 0x3D: case 0x3E: return Fixed(ti.Type, 8);
            case 0x26: case 0x68: case 0x6D: case 0x6E: case 0x6F: case 0x24: { int n = r.U8(); return n == 0 ? null : Fixed(ti.Type, n); }
            case 0x6A: case 0x6C:
                {
                    int n = r.U8(); if (n == 0) return null;
                    bool pos = r.U8() == 1;
                    var mag = new BigInteger(r.Bytes(n - 1), isUnsigned: true);
                    decimal d = (decimal)mag / (decimal)Math.Pow(10, ti.Scale);
                    return pos ? d : -d;
                }
            case 0x28: { int n = r.U8(); return n == 0 ? null : Date(); }
            case 0x29: { int n = r.U8(); return n == 0 ? null : epoch.AddTicks(Time(n, ti.Scale)); }
            case 0x2A: { int n = r.U8(); if (n == 0) return null; long t = Time(n - 3, ti.Scale); return Date().AddTicks(t); }
            case 0x2B: { int n = r.U8(); if (n == 0) return null; long t = Time(n - 5, ti.Scale); var d = Date().AddTicks(t); return d.AddMinutes((short)r.U16()); }
            case 0x23: case 0x63: case 0x22: { int n = r.I32(); if (n < 0) return null; var bs = r.Bytes(n); return ti.Type == 0x22 ? bs : Text(ti.Type, bs); }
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
        return ti.Type is 0xA5 or 0xAD ? data : Text(ti.Type, data);
    }
}
