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

enum CT { Int, BigInt, Bit, Float, Dec, DateTime, NVar }

sealed class ColInfo { public string Name = ""; public CT T; public int Len = 4000; public byte Prec = 18, Scale; }

sealed class StmtResult
{
    public StmtKind Kind; public List<ColInfo> Cols; public List<object[]> Rows; public long Count; public bool HasCount;
}

/// <summary>The database file, its column types (refreshed after DDL) and the one-writer transaction gate.</summary>
sealed class Store : ISchemaInfo
{
    public readonly string Path;
    public readonly object Gate = new();
    public DbSession Holder;                          // session owning the open write transaction
    HashSet<string> dateCols = new(StringComparer.OrdinalIgnoreCase);
    Dictionary<string, ColInfo> numCols = new(StringComparer.OrdinalIgnoreCase);
    long txCounter;

    public Store(string path) { Path = path; }
    public bool IsDateCol(string col) => dateCols.Contains(col);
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
        var dc = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        var nc = new Dictionary<string, ColInfo>(StringComparer.OrdinalIgnoreCase);
        var names = new List<string>();
        using (var cmd = c.CreateCommand())
        {
            cmd.CommandText = "SELECT name FROM sqlite_master WHERE type='table' AND name NOT LIKE 'sqlite_%'";
            using var r = cmd.ExecuteReader(); while (r.Read()) names.Add(r.GetString(0));
        }
        foreach (var n in names)
        {
            using var cmd = c.CreateCommand();
            cmd.CommandText = "SELECT name, type FROM pragma_table_info($t)"; cmd.Parameters.AddWithValue("$t", n);
            using var r = cmd.ExecuteReader();
            while (r.Read())
            {
                string cn = r.GetString(0); var ci = Engine.FromDecl(r.GetString(1));
                if (ci?.T == CT.DateTime) dc.Add(cn);
                if (ci?.T == CT.Dec) nc.TryAdd(cn, ci);
            }
        }
        (dateCols, numCols) = (dc, nc);
    }
}

/// <summary>The state of one client connection: its SQLite connection and transaction.</summary>
sealed class DbSession : IDisposable
{
    readonly Store store;
    readonly SqliteConnection conn;
    readonly object connLock = new();
    readonly List<(Rewritten Rw, Dictionary<string, object> Prm)> borrowed = new();
    public byte[] TxDescriptor;
    public bool InTx => TxDescriptor != null;

    public DbSession(Store s) { store = s; conn = s.Open(); }

    public void Batch(string text, Dictionary<string, object> prm, List<StmtResult> results)
    {
        DbSession target = this;
        foreach (var st in TSqlRewriter.SplitStatements(TSqlRewriter.Tokenize(text)))
        {
            var rw = TSqlRewriter.Rewrite(st, store);
            bool write = rw.Kind != StmtKind.Select;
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

    StmtResult Run(Rewritten rw, Dictionary<string, object> prm)
    {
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
    static readonly Regex DeclRx = new(@"^\s*(\w+)\s*(?:\(\s*(-?\d+)\s*(?:,\s*(\d+)\s*)?\))?", RegexOptions.Compiled);

    /// <summary>Column type from a declared type: the schema's types (nvarchar(max) is stored as nvarchar(-1)),
    /// the INTEGER of an IDENTITY column, and the type written in CONVERT.</summary>
    public static ColInfo FromDecl(string decl)
    {
        if (string.IsNullOrEmpty(decl)) return null;
        var m = DeclRx.Match(decl.ToLowerInvariant());
        if (!m.Success) return null;
        string b = m.Groups[1].Value, a1 = m.Groups[2].Value, a2 = m.Groups[3].Value;
        switch (b)
        {
            case "int": case "integer": return new ColInfo { T = CT.Int };
            case "bit": return new ColInfo { T = CT.Bit };
            case "decimal": return new ColInfo { T = CT.Dec, Prec = byte.Parse(a1), Scale = byte.Parse(a2) };
            case "datetime": return new ColInfo { T = CT.DateTime };
        }
        if (b.Contains("char")) return new ColInfo { T = CT.NVar, Len = int.TryParse(a1, out var n) ? n : 4000 };
        return null;
    }

    /// <summary>Runs one rewritten statement (the rewriter gives one per call).</summary>
    public static StmtResult Execute(sqlite3 db, Rewritten rw, Dictionary<string, object> prm, Store store)
    {
        var res = new StmtResult { Kind = rw.Kind };
        if (raw.sqlite3_prepare_v2(db, rw.Sql, out sqlite3_stmt stmt) != raw.SQLITE_OK) throw Err(db);
        try
        {
            int np = raw.sqlite3_bind_parameter_count(stmt);
            for (int i = 1; i <= np; i++)
            {
                string name = raw.sqlite3_bind_parameter_name(stmt, i).utf8_to_string();
                if (name == null || !prm.TryGetValue(name, out var v))
                    throw new SqlError(137, $"Must declare the scalar variable \"{name}\".");
                switch (v)
                {
                    case null: raw.sqlite3_bind_null(stmt, i); break;
                    case long l: raw.sqlite3_bind_int64(stmt, i, l); break;
                    case double f: raw.sqlite3_bind_double(stmt, i, f); break;
                    default: raw.sqlite3_bind_text(stmt, i, (string)v); break;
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
                    string expr = positional ? rw.Items[i].Expr : name;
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
        return res;
    }

    static SqlError Err(sqlite3 db) => new(50000, raw.sqlite3_errmsg(db).utf8_to_string());

    /// <summary>TDS column type from the declared type of a table column, else from the expression and its values.</summary>
    static ColInfo Resolve(string decl, string expr, List<object[]> rows, int i, Store store)
    {
        var vals = rows.Select(r => r[i]).Where(v => v != null).ToList();
        bool allLong = vals.All(v => v is long), allNum = vals.All(v => v is long or double);
        var ci = FromDecl(decl);
        if (ci != null)
        {
            if (ci.T is CT.Int or CT.Bit or CT.Dec && !vals.All(v => v is long or double || v is string s && double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out _)))
                ci = new ColInfo { T = CT.NVar };
            else if (ci.T == CT.DateTime && !vals.All(v => TSqlRewriter.TryParseDate(v, out _)))
                ci = new ColInfo { T = CT.NVar };
        }
        if (ci == null)
        {
            var words = TSqlRewriter.Tokenize(expr ?? "");
            bool count = words.Count > 0 && words[0].Is("count");
            var num = count ? null : words.Where(w => w.IsName).Select(w => store.NumCol(w.Name)).FirstOrDefault(c => c != null);
            if (vals.Count > 0 && vals.All(v => v is string s && TSqlRewriter.CanonRx.IsMatch(s))) ci = new ColInfo { T = CT.DateTime };
            else if (!count && allNum && words.Any(w => w.Is("last_insert_rowid"))) ci = new ColInfo { T = CT.Dec, Prec = 38, Scale = 0 };
            else if (num != null && allNum) ci = new ColInfo { T = CT.Dec, Prec = 38, Scale = num.Scale };
            else if (allLong) ci = new ColInfo { T = CT.Int };
            else if (allNum) ci = new ColInfo { T = CT.Float };
            else ci = new ColInfo { T = CT.NVar };
        }
        if (ci.T == CT.Int && vals.Any(v => v is long l && (l > int.MaxValue || l < int.MinValue))) ci.T = CT.BigInt;
        if (ci.T == CT.NVar && (ci.Len > 4000 || vals.Any(v => Str(v).Length > ci.Len))) ci.Len = -1;
        return ci;
    }

    public static string Str(object v) => v is double d ? d.ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(v, CultureInfo.InvariantCulture);
}

/// <summary>SQLite functions standing for the T-SQL built-ins the project uses that rewriting leaves by name.</summary>
static class Functions
{
    static bool Null(object o) => o == null || o is DBNull;

    public static void Register(SqliteConnection c)
    {
        // DATEADD(day, n, date): the project only adds days, so the datepart ('day') is not looked at.
        c.CreateFunction<object, object, object, object>("dateadd", (p, n, x) =>
            Null(n) || !TSqlRewriter.TryParseDate(x, out var d) ? null : TSqlRewriter.Canon(d.AddDays((int)Convert.ToDouble(n, CultureInfo.InvariantCulture))));
        // CONVERT(varchar(n), date, 23): yyyy-mm-dd, the one style the project uses; other values as text.
        c.CreateFunction<object, object, object, object>("convert", (t, x, style) =>
        {
            if (Null(x)) return null;
            string s = Convert.ToInt32(style) == 23 && TSqlRewriter.TryParseDate(x, out var d) ? d.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) : Engine.Str(x);
            int len = Engine.FromDecl(Convert.ToString(t))?.Len ?? -1;
            return len > 0 && s.Length > len ? s.Substring(0, len) : s;
        });
    }
}
