// Stand-in for SQL Server for local runs and tests: runs rewritten T-SQL on SQLite, one connection per client.
using System.Globalization;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;
using SQLitePCL;

namespace SqlServerStandIn;

sealed class SqlError : Exception
{
    public readonly int Number;
    public SqlError(int number, string msg) : base(msg) { Number = number; }
}

enum CT { Int, BigInt, Bit, Float, Dec, Money, DateTime, NVar, Bin }

sealed class ColInfo { public string Name = ""; public CT T; public int Len = 4000; public byte Prec = 18, Scale; }

sealed class Param { public object Value; public bool IsString; }

sealed class StmtResult
{
    public StmtKind Kind; public List<ColInfo> Cols; public List<object[]> Rows; public long Count; public bool HasCount;
    public byte[] TxDescriptor;                      // for BEGIN/COMMIT/ROLLBACK TRAN written in a batch
}

/// <summary>The database file, its column types (refreshed after DDL) and the one-writer transaction gate.</summary>
sealed class Store : ISchemaInfo
{
    public readonly string Path;
    public readonly object Gate = new();
    public DbSession Holder;                          // session owning the open write transaction
    Dictionary<string, List<(string Name, string Type)>> tables = new(StringComparer.OrdinalIgnoreCase);
    HashSet<string> dateCols = new(StringComparer.OrdinalIgnoreCase), textCols = new(StringComparer.OrdinalIgnoreCase);
    Dictionary<string, ColInfo> numCols = new(StringComparer.OrdinalIgnoreCase);
    long txCounter;

    public Store(string path) { Path = path; }
    public bool IsDateCol(string col) => dateCols.Contains(col);
    public bool IsTextCol(string col) => textCols.Contains(col);
    public IReadOnlyList<string> TableCols(string t) => tables.TryGetValue(t, out var c) ? c.Select(x => x.Name).ToList() : new List<string>();
    public ColInfo NumCol(string col) => numCols.TryGetValue(col, out var c) ? c : null;
    public byte[] NewDescriptor() => BitConverter.GetBytes(Interlocked.Increment(ref txCounter));

    public SqliteConnection Open()
    {
        var c = new SqliteConnection("Data Source=" + Path + ";Pooling=False");
        c.Open();
        using (var cmd = c.CreateCommand()) { cmd.CommandText = "PRAGMA journal_mode=WAL; PRAGMA busy_timeout=15000;"; cmd.ExecuteNonQuery(); }
        Functions.Register(c);
        return c;
    }

    public void Reload(SqliteConnection c)
    {
        var t = new Dictionary<string, List<(string, string)>>(StringComparer.OrdinalIgnoreCase);
        var dc = new HashSet<string>(StringComparer.OrdinalIgnoreCase); var tc = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        var nc = new Dictionary<string, ColInfo>(StringComparer.OrdinalIgnoreCase);
        var names = new List<string>();
        using (var cmd = c.CreateCommand())
        {
            cmd.CommandText = "SELECT name FROM sqlite_master WHERE type='table' AND name NOT LIKE 'sqlite_%'";
            using var r = cmd.ExecuteReader(); while (r.Read()) names.Add(r.GetString(0));
        }
        foreach (var n in names)
        {
            var cols = new List<(string, string)>();
            using var cmd = c.CreateCommand();
            cmd.CommandText = "SELECT name, type FROM pragma_table_info($t)"; cmd.Parameters.AddWithValue("$t", n);
            using var r = cmd.ExecuteReader();
            while (r.Read())
            {
                string cn = r.GetString(0), ty = r.GetString(1); cols.Add((cn, ty));
                var ci = Engine.FromDecl(ty);
                if (ci?.T == CT.DateTime) dc.Add(cn);
                if (ci?.T == CT.NVar) tc.Add(cn);
                if (ci != null && ci.T is CT.Dec or CT.Money) nc.TryAdd(cn, ci);
            }
            t[n] = cols;
        }
        (tables, dateCols, textCols, numCols) = (t, dc, tc, nc);
    }
}

/// <summary>The state of one client connection: its SQLite connection and transaction.</summary>
sealed class DbSession : IDisposable
{
    readonly Store store;
    readonly SqliteConnection conn;
    readonly object connLock = new();
    readonly List<(Rewritten Rw, Dictionary<string, Param> Prm)> borrowed = new();
    public byte[] TxDescriptor;
    public bool InTx => TxDescriptor != null;

    public DbSession(Store s) { store = s; conn = s.Open(); }

    public void Batch(string text, Dictionary<string, Param> prm, List<StmtResult> results)
    {
        DbSession target = this;
        foreach (var part in TSqlRewriter.SplitGo(text))
            foreach (var st in TSqlRewriter.SplitStatements(TSqlRewriter.Tokenize(part)))
            {
                var rw = TSqlRewriter.Rewrite(st, store, n => prm.TryGetValue(n, out var p) && p.IsString);
                switch (rw.Kind)
                {
                    case StmtKind.Ignore: continue;
                    case StmtKind.Begin: results.Add(new StmtResult { Kind = rw.Kind, TxDescriptor = Begin() }); continue;
                    case StmtKind.Commit: case StmtKind.Rollback:
                        if (InTx) results.Add(new StmtResult { Kind = rw.Kind, TxDescriptor = End(rw.Kind == StmtKind.Commit) });
                        continue;
                }
                bool write = rw.Kind is StmtKind.Insert or StmtKind.Update or StmtKind.Delete or StmtKind.Ddl or StmtKind.Other;
                if (target == this && write && !InTx) lock (store.Gate) if (store.Holder != null && store.Holder != this) target = store.Holder;
                if (target != this)
                    lock (store.Gate)
                    {
                        if (store.Holder == target) { results.Add(target.Run(rw, prm)); if (write) target.borrowed.Add((rw, prm)); continue; }
                        target = this;
                    }
                results.Add(Run(rw, prm));
            }
    }

    static readonly bool Trace = Environment.GetEnvironmentVariable("SQLSTANDIN_TRACE") == "1";

    StmtResult Run(Rewritten rw, Dictionary<string, Param> prm)
    {
        if (Trace) Console.Error.WriteLine("sql: " + rw.Sql);
        lock (connLock)
        {
            var res = Engine.Execute(conn.Handle, rw, prm, store);
            if (rw.Kind == StmtKind.Ddl) store.Reload(conn);
            return res;
        }
    }

    void Exec(string sql) { lock (connLock) using (var c = conn.CreateCommand()) { c.CommandText = sql; c.ExecuteNonQuery(); } }

    public byte[] Begin()
    {
        if (InTx) return TxDescriptor;
        lock (store.Gate)
        {
            var until = DateTime.UtcNow.AddSeconds(30);
            while (store.Holder != null && store.Holder != this)
                if (!Monitor.Wait(store.Gate, until - DateTime.UtcNow > TimeSpan.Zero ? until - DateTime.UtcNow : TimeSpan.Zero))
                    throw new SqlError(1222, "Lock request time out period exceeded (another transaction is open).");
            store.Holder = this;
        }
        try { Exec("BEGIN IMMEDIATE"); }
        catch { lock (store.Gate) { store.Holder = null; Monitor.PulseAll(store.Gate); } throw; }
        return TxDescriptor = store.NewDescriptor();
    }

    /// <summary>Commits or rolls back; returns the old descriptor. Statements other sessions ran inside this
    /// transaction (to avoid SQLite's single-writer lock) are replayed after a rollback.</summary>
    public byte[] End(bool commit)
    {
        var old = TxDescriptor;
        if (old == null) return null;
        lock (store.Gate)
        {
            try { Exec(commit ? "COMMIT" : "ROLLBACK"); }
            catch when (!commit) { }
            TxDescriptor = null;
            if (!commit)
                foreach (var (rw, p) in borrowed) try { Run(rw, p); } catch (Exception e) { Console.Error.WriteLine("replay failed: " + e.Message); }
            borrowed.Clear();
            store.Holder = null; Monitor.PulseAll(store.Gate);
        }
        return old;
    }

    public void Dispose() { try { End(false); } catch { } conn.Dispose(); }
}

static class Engine
{
    static readonly Regex DeclRx = new(@"^\s*[\[""]?(\w+)[\]""]?\s*(?:\(\s*(-?\w+)\s*(?:,\s*(\d+)\s*)?\))?", RegexOptions.Compiled);

    public static ColInfo FromDecl(string decl)
    {
        if (string.IsNullOrEmpty(decl)) return null;
        var m = DeclRx.Match(decl.ToLowerInvariant());
        if (!m.Success) return null;
        string b = m.Groups[1].Value, a1 = m.Groups[2].Value, a2 = m.Groups[3].Value;
        switch (b)
        {
            case "int": case "integer": case "smallint": case "tinyint": return new ColInfo { T = CT.Int };
            case "bigint": return new ColInfo { T = CT.BigInt };
            case "bit": case "boolean": return new ColInfo { T = CT.Bit };
            case "float": case "real": case "double": return new ColInfo { T = CT.Float };
            case "money": case "smallmoney": return new ColInfo { T = CT.Money, Prec = 19, Scale = 4 };
            case "decimal": case "numeric":
                return new ColInfo { T = CT.Dec, Prec = byte.TryParse(a1, out var p) ? p : (byte)18, Scale = byte.TryParse(a2, out var sc) ? sc : (byte)0 };
            case "datetime": case "smalldatetime": case "date": case "datetime2": case "datetimeoffset": return new ColInfo { T = CT.DateTime };
            case "binary": case "varbinary": case "image": case "blob": return new ColInfo { T = CT.Bin, Len = -1 };
        }
        if (b.Contains("char") || b.Contains("text") || b is "xml" or "uniqueidentifier" or "sysname")
            return new ColInfo { T = CT.NVar, Len = b.Contains("text") || b == "xml" || a1 == "-1" || a1 == "max" ? -1 : int.TryParse(a1, out var n) ? n : 4000 };
        return null;
    }

    public static StmtResult Execute(sqlite3 db, Rewritten rw, Dictionary<string, Param> prm, Store store)
    {
        var res = new StmtResult { Kind = rw.Kind };
        string sql = rw.Sql;
        while (!string.IsNullOrWhiteSpace(sql))
        {
            if (raw.sqlite3_prepare_v2(db, sql, out sqlite3_stmt stmt, out string tail) != raw.SQLITE_OK) throw Err(db);
            sql = tail;
            if (stmt == null || stmt.IsInvalid) continue;
            try
            {
                int np = raw.sqlite3_bind_parameter_count(stmt);
                for (int i = 1; i <= np; i++)
                {
                    string name = raw.sqlite3_bind_parameter_name(stmt, i).utf8_to_string();
                    if (name == null || !prm.TryGetValue(name, out var p))
                        throw new SqlError(137, $"Must declare the scalar variable \"{name}\".");
                    object v = p.Value;
                    if (v is string s && rw.DateParams.Contains(name) && TSqlRewriter.TryParseDate(s, out var d)) v = TSqlRewriter.Canon(d);
                    switch (v)
                    {
                        case null: raw.sqlite3_bind_null(stmt, i); break;
                        case long l: raw.sqlite3_bind_int64(stmt, i, l); break;
                        case double f: raw.sqlite3_bind_double(stmt, i, f); break;
                        case byte[] bb: raw.sqlite3_bind_blob(stmt, i, bb); break;
                        default: raw.sqlite3_bind_text(stmt, i, Convert.ToString(v, CultureInfo.InvariantCulture)); break;
                    }
                }
                int nc = raw.sqlite3_column_count(stmt);
                var rows = new List<object[]>();
                int rc;
                while ((rc = raw.sqlite3_step(stmt)) == raw.SQLITE_ROW)
                {
                    var row = new object[nc];
                    for (int i = 0; i < nc; i++)
                        row[i] = raw.sqlite3_column_type(stmt, i) switch
                        {
                            raw.SQLITE_INTEGER => raw.sqlite3_column_int64(stmt, i),
                            raw.SQLITE_FLOAT => raw.sqlite3_column_double(stmt, i),
                            raw.SQLITE_TEXT => raw.sqlite3_column_text(stmt, i).utf8_to_string(),
                            raw.SQLITE_BLOB => raw.sqlite3_column_blob(stmt, i).ToArray(),
                            _ => null,
                        };
                    rows.Add(row);
                }
                if (rc != raw.SQLITE_DONE) throw Err(db);
                if (nc > 0)
                {
                    res.Rows = rows; res.Cols = new List<ColInfo>(); res.Count = rows.Count; res.HasCount = true;
                    bool positional = rw.Items != null && rw.Items.Count == nc && !rw.Items.Any(x => x.Star);
                    for (int i = 0; i < nc; i++)
                    {
                        string name = raw.sqlite3_column_name(stmt, i).utf8_to_string() ?? "";
                        string expr = positional ? rw.Items[i].Expr : rw.AliasExpr.TryGetValue(name, out var e) ? e : name;
                        if (positional) name = rw.Items[i].Alias ?? "";
                        var ci = Resolve(raw.sqlite3_column_decltype(stmt, i).utf8_to_string(), expr, rows, i, store);
                        ci.Name = name;
                        res.Cols.Add(ci);
                    }
                }
                else if (rw.Kind is StmtKind.Insert or StmtKind.Update or StmtKind.Delete)
                { res.Count = raw.sqlite3_changes(db); res.HasCount = true; }
            }
            finally { raw.sqlite3_finalize(stmt); }
        }
        return res;
    }

    static SqlError Err(sqlite3 db)
    {
        string m = raw.sqlite3_errmsg(db).utf8_to_string();
        int n = m.Contains("UNIQUE constraint") ? 2627 : m.Contains("NOT NULL constraint") ? 515 : m.Contains("FOREIGN KEY") ? 547
              : m.Contains("no such table") ? 208 : m.Contains("no such column") ? 207 : m.Contains("syntax error") ? 102 : 50000;
        return new SqlError(n, m);
    }

    /// <summary>TDS column type from the declared type of a table column, else from the expression and its values.</summary>
    static ColInfo Resolve(string decl, string expr, List<object[]> rows, int i, Store store)
    {
        var vals = rows.Select(r => r[i]).Where(v => v != null).ToList();
        bool allLong = vals.All(v => v is long), allNum = vals.All(v => v is long or double);
        var ci = FromDecl(decl);
        if (ci != null)
        {
            if (ci.T is CT.Int or CT.BigInt or CT.Bit or CT.Float or CT.Dec or CT.Money && !vals.All(v => v is long or double || v is string s && double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out _)))
                ci = new ColInfo { T = CT.NVar };
            else if (ci.T == CT.DateTime && !vals.All(v => v is long or double || v is string s && TSqlRewriter.TryParseDate(s, out _)))
                ci = new ColInfo { T = CT.NVar };
        }
        if (ci == null)
        {
            var words = TSqlRewriter.Tokenize(expr ?? "");
            bool count = words.Count > 0 && words[0].IsAny("count", "count_big");
            var num = count ? null : words.Where(w => w.IsName).Select(w => store.NumCol(w.Name)).FirstOrDefault(c => c != null);
            if (vals.Count > 0 && vals.All(v => v is string s && TSqlRewriter.CanonRx.IsMatch(s))) ci = new ColInfo { T = CT.DateTime };
            else if (!count && allNum && words.Any(w => w.Is("last_insert_rowid"))) ci = new ColInfo { T = CT.Dec, Prec = 38, Scale = 0 };
            else if (num != null && allNum) ci = num.T == CT.Money ? new ColInfo { T = CT.Money } : new ColInfo { T = CT.Dec, Prec = 38, Scale = num.Scale };
            else if (allLong) ci = new ColInfo { T = CT.Int };
            else if (allNum) ci = new ColInfo { T = CT.Float };
            else if (vals.All(v => v is byte[])) ci = new ColInfo { T = CT.Bin, Len = -1 };
            else ci = new ColInfo { T = CT.NVar };
        }
        if (ci.T == CT.Int && vals.Any(v => v is long l && (l > int.MaxValue || l < int.MinValue))) ci.T = CT.BigInt;
        if (ci.T == CT.NVar && (ci.Len > 4000 || vals.Any(v => Str(v).Length > ci.Len))) ci.Len = -1;
        return ci;
    }

    public static string Str(object v) => v switch
    {
        null => null,
        double d => d.ToString("R", CultureInfo.InvariantCulture),
        byte[] b => System.Text.Encoding.UTF8.GetString(b),
        _ => Convert.ToString(v, CultureInfo.InvariantCulture),
    };

    public static bool TryDate(object v, out DateTime d)
    {
        d = default;
        switch (v)
        {
            case string s: return TSqlRewriter.TryParseDate(s, out d);
            case long or double: d = new DateTime(1900, 1, 1).AddDays(Convert.ToDouble(v)); return true;
            default: return false;
        }
    }
}

/// <summary>SQLite functions standing for T-SQL built-ins that rewriting leaves by name.</summary>
static class Functions
{
    static bool Null(object o) => o == null || o is DBNull;

    public static void Register(SqliteConnection c)
    {
        c.CreateFunction<object, object, object, object>("dateadd", (p, n, x) =>
            Null(n) || !Engine.TryDate(x, out var d) ? null : TSqlRewriter.Canon(Add(Convert.ToString(p), d, Convert.ToDouble(n, CultureInfo.InvariantCulture))));
        c.CreateFunction<object, object, object, object>("datediff", (p, a, b) =>
            !Engine.TryDate(a, out var x) || !Engine.TryDate(b, out var y) ? null : Diff(Convert.ToString(p), x, y));
        c.CreateFunction<object, object, object>("datepart", (p, x) => Engine.TryDate(x, out var d) ? Part(Convert.ToString(p), d) : null);
        c.CreateFunction<object, object>("year", x => Engine.TryDate(x, out var d) ? d.Year : null);
        c.CreateFunction<object, object>("month", x => Engine.TryDate(x, out var d) ? d.Month : null);
        c.CreateFunction<object, object>("day", x => Engine.TryDate(x, out var d) ? d.Day : null);
        c.CreateFunction<object, object, object>("convert", (t, x) => ConvertTo(Convert.ToString(t), x, null));
        c.CreateFunction<object, object, object, object>("convert", (t, x, st) => ConvertTo(Convert.ToString(t), x, Null(st) ? null : Convert.ToInt32(st)));
        c.CreateFunction<object, object, object>("t_left", (s, n) => Null(s) || Null(n) ? null : Left(Engine.Str(s), Convert.ToInt32(n)));
        c.CreateFunction<object, object, object>("t_right", (s, n) =>
        { if (Null(s) || Null(n)) return null; var v = Engine.Str(s); int k = Math.Clamp(Convert.ToInt32(n), 0, v.Length); return v.Substring(v.Length - k); });
        c.CreateFunction<object, object, object>("charindex", (a, b) => Null(a) || Null(b) ? null : (long)Engine.Str(b).IndexOf(Engine.Str(a), StringComparison.OrdinalIgnoreCase) + 1);
        c.CreateFunction("newid", () => Guid.NewGuid().ToString().ToUpperInvariant());
    }

    static string Left(string s, int n) => s.Substring(0, Math.Clamp(n, 0, s.Length));

    static DateTime Add(string p, DateTime d, double n) => p switch
    {
        "year" or "yy" or "yyyy" => d.AddYears((int)n),
        "quarter" or "qq" or "q" => d.AddMonths(3 * (int)n),
        "month" or "mm" or "m" => d.AddMonths((int)n),
        "week" or "wk" or "ww" => d.AddDays(7 * (int)n),
        "hour" or "hh" => d.AddHours((int)n),
        "minute" or "mi" or "n" => d.AddMinutes((int)n),
        "second" or "ss" or "s" => d.AddSeconds((int)n),
        "millisecond" or "ms" => d.AddMilliseconds((int)n),
        _ => d.AddDays((int)n),
    };

    static object Diff(string p, DateTime a, DateTime b)
    {
        static long T(DateTime d, long unit) => d.Ticks / unit;
        return p switch
        {
            "year" or "yy" or "yyyy" => (long)(b.Year - a.Year),
            "quarter" or "qq" or "q" => (long)((b.Year - a.Year) * 4 + (b.Month - 1) / 3 - (a.Month - 1) / 3),
            "month" or "mm" or "m" => (long)((b.Year - a.Year) * 12 + b.Month - a.Month),
            "week" or "wk" or "ww" => (long)Math.Floor((b.Date.AddDays(-(int)b.DayOfWeek) - a.Date.AddDays(-(int)a.DayOfWeek)).TotalDays / 7),
            "hour" or "hh" => T(b, TimeSpan.TicksPerHour) - T(a, TimeSpan.TicksPerHour),
            "minute" or "mi" or "n" => T(b, TimeSpan.TicksPerMinute) - T(a, TimeSpan.TicksPerMinute),
            "second" or "ss" or "s" => T(b, TimeSpan.TicksPerSecond) - T(a, TimeSpan.TicksPerSecond),
            "millisecond" or "ms" => T(b, TimeSpan.TicksPerMillisecond) - T(a, TimeSpan.TicksPerMillisecond),
            _ => (long)(b.Date - a.Date).TotalDays,
        };
    }

    static object Part(string p, DateTime d) => p switch
    {
        "year" or "yy" or "yyyy" => d.Year, "quarter" or "qq" or "q" => (d.Month - 1) / 3 + 1,
        "month" or "mm" or "m" => d.Month, "dayofyear" or "dy" or "y" => d.DayOfYear,
        "weekday" or "dw" => (int)d.DayOfWeek + 1, "hour" or "hh" => d.Hour, "minute" or "mi" or "n" => d.Minute,
        "second" or "ss" or "s" => d.Second, "millisecond" or "ms" => d.Millisecond, _ => d.Day,
    };

    static object ConvertTo(string type, object x, int? style)
    {
        if (Null(x)) return null;
        var m = Regex.Match(type.ToLowerInvariant(), @"^(\w+)(?:\((-?\d+))?");
        string b = m.Groups[1].Value;
        int len = m.Groups[2].Success ? int.Parse(m.Groups[2].Value) : b.Contains("char") ? 30 : -1;
        if (b.Contains("char") || b.Contains("text"))
        {
            string s = Engine.Str(x);
            if (x is string xs && TSqlRewriter.CanonRx.IsMatch(xs) && TSqlRewriter.TryParseDate(xs, out var d))
                s = d.ToString(style switch
                {
                    23 => "yyyy-MM-dd", 120 or 20 => "yyyy-MM-dd HH:mm:ss", 121 or 21 => "yyyy-MM-dd HH:mm:ss.fff",
                    102 => "yyyy.MM.dd", 111 => "yyyy/MM/dd", 112 => "yyyyMMdd", 101 => "MM/dd/yyyy", 103 => "dd/MM/yyyy",
                    110 => "MM-dd-yyyy", 108 or 8 => "HH:mm:ss", 126 => "yyyy-MM-ddTHH:mm:ss.fff", _ => "MMM d yyyy h:mmtt",
                }, CultureInfo.InvariantCulture);
            return len > 0 && s.Length > len ? s.Substring(0, len) : s;
        }
        if (b is "int" or "bigint" or "smallint" or "tinyint" or "bit")
            return x is string s2 ? long.Parse(s2.Trim(), CultureInfo.InvariantCulture) : Convert.ToInt64(Math.Truncate(Convert.ToDouble(x)));
        if (b is "decimal" or "numeric" or "money" or "float" or "real" or "smallmoney")
            return Convert.ToDouble(x, CultureInfo.InvariantCulture);
        if (b.Contains("date"))
        {
            if (!Engine.TryDate(x, out var d)) throw new InvalidOperationException("Conversion failed when converting date and/or time from character string.");
            return TSqlRewriter.Canon(b == "date" ? d.Date : d);
        }
        return x;
    }
}
