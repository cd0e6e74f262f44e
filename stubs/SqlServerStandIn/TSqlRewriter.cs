// Stand-in for SQL Server for local runs and tests: rewrites T-SQL batches into SQLite statements.
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

namespace SqlServerStandIn;

enum K { Word, QId, Str, Num, Param, Op, LP, RP, Comma, Dot, Semi }

sealed class Tok
{
    public readonly K Kind; public readonly string Text;   // QId keeps its [] delimiters, Str its quotes (no N)
    public Tok(K kind, string text) { Kind = kind; Text = text; }
    public bool Is(string w) => Kind == K.Word && string.Equals(Text, w, StringComparison.OrdinalIgnoreCase);
    public bool IsAny(params string[] ws) => ws.Any(Is);
    public bool IsName => Kind == K.Word || Kind == K.QId;
    public string Name => Kind == K.QId ? Text.Substring(1, Text.Length - 2) : Text;
    public string StrValue => Text.Substring(1, Text.Length - 2).Replace("''", "'");
    public static Tok Str(string v) => new(K.Str, "'" + v.Replace("'", "''") + "'");
    public static Tok W(string w) => new(K.Word, w);
}

enum StmtKind { Select, Insert, Update, Delete, Ddl, Other }

sealed class SelItem { public string Expr, Alias; public bool Star; }

sealed class Rewritten
{
    public string Sql; public StmtKind Kind;
    public List<SelItem> Items;                       // select list of the outermost SELECT
}

interface ISchemaInfo { bool IsDateCol(string col); }

static class TSqlRewriter
{
    static readonly HashSet<string> Starters = new(StringComparer.OrdinalIgnoreCase) { "select", "insert", "update", "delete", "create" };
    // Stored datetime text: 'yyyy-MM-dd HH:mm:ss' plus '.f..' only when there are milliseconds, trailing zeros
    // dropped, so each instant has one spelling and text order is time order.
    public const string NowExpr = "(strftime('%Y-%m-%d %H:%M:%S','now','localtime')||rtrim(rtrim(substr(strftime('%f','now'),3),'0'),'.'))";

    // ---------- dates ----------
    // The stored form, and the zh-CN short date ('yyyy/M/d') that log.aspx writes into its SQL.
    static readonly Regex DateRx = new(
        @"^\s*(?<y>\d{4})[-/](?<m>\d{1,2})[-/](?<d>\d{1,2})(?:\s+(?<H>\d{1,2}):(?<M>\d{1,2}):(?<S>\d{1,2})(?:\.(?<F>\d{1,7}))?)?\s*$",
        RegexOptions.Compiled);
    public static readonly Regex CanonRx = new(@"^\d{4}-\d\d-\d\d \d\d:\d\d:\d\d(\.\d+)?$", RegexOptions.Compiled);

    public static string Canon(DateTime d) => d.ToString("yyyy-MM-dd HH:mm:ss.FFF", CultureInfo.InvariantCulture);

    /// <summary>Reads a date from text (a stored value or a literal); anything else is no date.</summary>
    public static bool TryParseDate(object v, out DateTime d)
    {
        d = default;
        var m = DateRx.Match(v as string ?? "");
        if (!m.Success) return false;
        int G(string g) => m.Groups[g].Success ? int.Parse(m.Groups[g].Value, CultureInfo.InvariantCulture) : 0;
        double frac = m.Groups["F"].Success ? double.Parse("0." + m.Groups["F"].Value, CultureInfo.InvariantCulture) : 0;
        try { d = new DateTime(G("y"), G("m"), G("d"), G("H"), G("M"), G("S")).AddMilliseconds(Math.Round(frac * 1000)); return true; }
        catch (ArgumentException) { return false; }
    }

    // ---------- tokens ----------
    public static List<Tok> Tokenize(string s)
    {
        var r = new List<Tok>();
        int i = 0, n = s.Length;
        while (i < n)
        {
            char c = s[i];
            if (char.IsWhiteSpace(c)) { i++; continue; }
            if (c == '-' && i + 1 < n && s[i + 1] == '-') { while (i < n && s[i] != '\n') i++; continue; }
            int st = i;
            if ((c == 'N' || c == 'n') && i + 1 < n && s[i + 1] == '\'') { i++; st = i; c = '\''; }
            if (c == '\'')
            {
                i++;
                while (i < n) { if (s[i] == '\'') { if (i + 1 < n && s[i + 1] == '\'') i += 2; else break; } else i++; }
                if (i >= n) throw new SqlError(105, "Unclosed quotation mark after the character string '" + s.Substring(st) + "'.");
                r.Add(new Tok(K.Str, s.Substring(st, ++i - st))); continue;
            }
            if (c == '[')
            {
                i++;
                while (i < n) { if (s[i] == ']') { if (i + 1 < n && s[i + 1] == ']') i += 2; else break; } else i++; }
                if (i >= n) throw new SqlError(105, "Unclosed quotation mark after the identifier '" + s.Substring(st) + "'.");
                r.Add(new Tok(K.QId, s.Substring(st, ++i - st))); continue;
            }
            if (c == '@')
            {
                i++; while (i < n && (char.IsLetterOrDigit(s[i]) || s[i] == '_')) i++;
                r.Add(new Tok(K.Param, s.Substring(st, i - st))); continue;
            }
            // A number is digits and dots only, so an exponent form such as 1e5 splits into a
            // number and a word, where SQL Server reads one float literal.
            if (char.IsDigit(c))
            {
                while (i < n && (char.IsDigit(s[i]) || s[i] == '.')) i++;
                r.Add(new Tok(K.Num, s.Substring(st, i - st))); continue;
            }
            if (char.IsLetter(c) || c == '_')
            {
                while (i < n && (char.IsLetterOrDigit(s[i]) || s[i] == '_')) i++;
                r.Add(new Tok(K.Word, s.Substring(st, i - st))); continue;
            }
            i++;
            switch (c)
            {
                case '(': r.Add(new Tok(K.LP, "(")); continue;
                case ')': r.Add(new Tok(K.RP, ")")); continue;
                case ',': r.Add(new Tok(K.Comma, ",")); continue;
                case '.': r.Add(new Tok(K.Dot, ".")); continue;
                case ';': r.Add(new Tok(K.Semi, ";")); continue;
            }
            if (i < n && ((c is '<' or '>' or '!') && s[i] is '=' or '>' or '<' || c == '|' && s[i] == '|')) i++;
            r.Add(new Tok(K.Op, s.Substring(st, i - st)));
        }
        return r;
    }

    public static string Join(IEnumerable<Tok> toks)
    {
        var sb = new StringBuilder(); Tok prev = null;
        foreach (var t in toks)
        {
            if (prev != null && t.Kind is not (K.Dot or K.Comma or K.RP) && prev.Kind is not (K.Dot or K.LP)
                && !(t.Kind == K.LP && prev.IsName)) sb.Append(' ');
            sb.Append(t.Text); prev = t;
        }
        return sb.ToString();
    }

    static int Match(List<Tok> s, int lp)
    {
        int d = 0;
        for (int i = lp; i < s.Count; i++)
        {
            if (s[i].Kind == K.LP) d++;
            else if (s[i].Kind == K.RP && --d == 0) return i;
        }
        throw new SqlError(102, "Incorrect syntax: unbalanced parentheses.");
    }

    // ---------- statements ----------
    /// <summary>Splits a batch into statements at ';' and at each statement keyword outside parentheses
    /// (as in "INSERT ... VALUES (...) SELECT SCOPE_IDENTITY()").</summary>
    public static List<List<Tok>> SplitStatements(List<Tok> toks)
    {
        var res = new List<List<Tok>>(); var cur = new List<Tok>(); int depth = 0;
        foreach (var t in toks)
        {
            if (depth == 0 && (t.Kind == K.Semi || t.Kind == K.Word && Starters.Contains(t.Text)))
            {
                if (cur.Count > 0) res.Add(cur);
                cur = new List<Tok>();
                if (t.Kind == K.Semi) continue;
            }
            if (t.Kind == K.LP) depth++; else if (t.Kind == K.RP) depth--;
            cur.Add(t);
        }
        if (cur.Count > 0) res.Add(cur);
        return res;
    }

    static StmtKind KindOf(List<Tok> s)
    {
        var f = s[0];
        if (f.Is("select")) return StmtKind.Select;
        if (f.Is("insert")) return StmtKind.Insert;
        if (f.Is("update")) return StmtKind.Update;
        if (f.Is("delete")) return StmtKind.Delete;
        if (f.Is("create")) return StmtKind.Ddl;
        return StmtKind.Other;
    }

    // ---------- rewriting ----------
    public static Rewritten Rewrite(List<Tok> s, ISchemaInfo sch)
    {
        var r = new Rewritten { Kind = KindOf(s) };
        if (s[0].Is("create") && s.Count > 1 && s[1].Is("table")) s = RewriteCreate(s);
        var o = new List<Tok>();
        var tops = new Stack<(int depth, Tok n)>();
        int depth = 0;
        for (int i = 0; i < s.Count; i++)
        {
            var t = s[i]; var nx = i + 1 < s.Count ? s[i + 1] : null;
            switch (t.Kind)
            {
                case K.Str:
                    // Only a literal on the right of a comparison with a date column is rewritten
                    // to the stored form; in INSERT values, on the left side or after BETWEEN it
                    // stays as written, while SQL Server converts a date string in any of these
                    // places.
                    o.Add(IsDateLiteral(s, i, sch) && TryParseDate(t.StrValue, out var d) ? Tok.Str(Canon(d)) : t); continue;
                case K.LP: depth++; o.Add(t); continue;
                case K.RP:
                    while (tops.Count > 0 && tops.Peek().depth == depth) { o.Add(Tok.W("LIMIT")); o.Add(tops.Pop().n); }
                    depth--; o.Add(t); continue;
                case K.Word: break;
                default: o.Add(t); continue;
            }
            string w = t.Text.ToLowerInvariant();
            if (w == "select")
            {
                o.Add(t);
                if (nx != null && nx.Is("distinct")) o.Add(s[++i]);
                // Only the single token after TOP is taken as the row count; SQL Server also
                // accepts TOP (expression), TOP n PERCENT and WITH TIES.
                if (i + 2 < s.Count && s[i + 1].Is("top")) { tops.Push((depth, s[i + 2])); i += 2; }
                continue;
            }
            if (nx?.Kind == K.LP)
            {
                switch (w)
                {
                    case "isnull": o.Add(Tok.W("ifnull")); continue;
                    case "getdate": o.AddRange(Tokenize(NowExpr)); i = Match(s, i + 1); continue;
                    // last_insert_rowid() gives 0 when the connection has inserted nothing, where
                    // SCOPE_IDENTITY() gives NULL, and it is not limited to the current scope.
                    case "scope_identity": o.AddRange(Tokenize("last_insert_rowid()")); i = Match(s, i + 1); continue;
                    case "dateadd":
                        o.Add(t); o.Add(s[++i]); depth++;
                        if (i + 1 < s.Count && s[i + 1].IsName) o.Add(Tok.Str(s[++i].Name.ToLowerInvariant()));
                        continue;
                    case "convert":
                        {
                            o.Add(t); o.Add(s[++i]); depth++;
                            int j = i + 1, d0 = 0;
                            for (; j < s.Count && !(d0 == 0 && (s[j].Kind == K.Comma || s[j].Kind == K.RP)); j++)
                                d0 += s[j].Kind == K.LP ? 1 : s[j].Kind == K.RP ? -1 : 0;
                            o.Add(Tok.Str(string.Concat(s.GetRange(i + 1, j - i - 1).Select(x => x.IsName ? x.Name : x.Text))));
                            i = j - 1; continue;
                        }
                }
            }
            if (w == "max" && i > 0 && s[i - 1].Kind == K.LP && nx?.Kind == K.RP) { o.Add(new Tok(K.Num, "-1")); continue; }
            o.Add(t);
        }
        while (tops.Count > 0) { o.Add(Tok.W("LIMIT")); o.Add(tops.Pop().n); }
        r.Sql = Join(o);
        if (r.Kind == StmtKind.Select) r.Items = SelectItems(o);
        return r;
    }

    /// <summary>A string literal compared with a datetime column, as in "IDate <= '2024/5/1'".</summary>
    static bool IsDateLiteral(List<Tok> s, int i, ISchemaInfo sch) =>
        i >= 2 && s[i - 1].Kind == K.Op && s[i - 1].Text is "=" or "<" or ">" or "<=" or ">=" or "<>" && s[i - 2].IsName && sch.IsDateCol(s[i - 2].Name);

    /// <summary>CREATE TABLE: the IDENTITY column becomes INTEGER PRIMARY KEY AUTOINCREMENT, text columns compare without case.</summary>
    static List<Tok> RewriteCreate(List<Tok> s)
    {
        int lp = s.FindIndex(t => t.Kind == K.LP); if (lp < 0) return s;
        int rp = Match(s, lp);
        var defs = new List<List<Tok>> { new() }; int d = 0;
        for (int i = lp + 1; i < rp; i++)
        {
            var t = s[i];
            if (t.Kind == K.LP) d++; else if (t.Kind == K.RP) d--;
            if (t.Kind == K.Comma && d == 0) defs.Add(new()); else defs[^1].Add(t);
        }
        var res = s.GetRange(0, lp + 1);
        foreach (var df in defs.Where(x => x.Count > 0))
        {
            // name type[(args)] then NULL / NOT NULL / DEFAULT (...) / IDENTITY(1,1) / PRIMARY KEY
            var nd = new List<Tok> { df[0] };
            int te = df.Count > 2 && df[2].Kind == K.LP ? Match(df, 2) + 1 : 2;
            bool ident = df.Any(t => t.Is("identity"));
            if (ident) nd.AddRange(Tokenize("INTEGER PRIMARY KEY AUTOINCREMENT"));
            else
            {
                nd.AddRange(df.GetRange(1, te - 1));
                // SQLite NOCASE folds only ASCII letters, while SQL Server's case-insensitive
                // collations also ignore the case of other letters, so non-ASCII text compares
                // case-sensitively here.
                if (df[1].Name.Contains("char", StringComparison.OrdinalIgnoreCase)) nd.AddRange(Tokenize("COLLATE NOCASE"));
            }
            for (int q = te; q < df.Count; q++)
            {
                if (df[q].Is("identity")) { q = Match(df, q + 1); continue; }
                if (ident && df[q].Is("primary")) { q++; continue; }   // and its KEY
                nd.Add(df[q]);
            }
            if (res.Count > lp + 1) res.Add(new Tok(K.Comma, ","));
            res.AddRange(nd);
        }
        res.Add(s[rp]);
        return res;
    }

    static List<SelItem> SelectItems(List<Tok> o)
    {
        int d = 0, start = -1;
        for (int i = 0; i < o.Count && start < 0; i++)
        {
            if (o[i].Kind == K.LP) d++; else if (o[i].Kind == K.RP) d--;
            else if (d == 0 && o[i].Is("select")) start = i + 1;
        }
        if (start < 0) return null;
        if (start < o.Count && o[start].Is("distinct")) start++;
        var items = new List<SelItem>(); var cur = new List<Tok>(); d = 0;
        for (int i = start; i < o.Count; i++)
        {
            var t = o[i];
            if (t.Kind == K.LP) d++; else if (t.Kind == K.RP) d--;
            if (d == 0 && t.IsAny("from", "where", "order", "group", "limit")) break;
            if (d == 0 && t.Kind == K.Comma) { items.Add(Item(cur)); cur = new(); } else cur.Add(t);
        }
        items.Add(Item(cur));
        return items;

        static SelItem Item(List<Tok> c)
        {
            var it = new SelItem();
            int n = c.Count;
            if (n == 0 || c[^1].Text == "*") { it.Star = true; return it; }
            if (n >= 3 && c[n - 2].Is("as") && (c[n - 1].IsName || c[n - 1].Kind == K.Str))
            { it.Alias = c[n - 1].Kind == K.Str ? c[n - 1].StrValue : c[n - 1].Name; c = c.GetRange(0, n - 2); }
            else if (n >= 2 && c[n - 1].IsName && !c[n - 1].Is("end") && c[n - 2].Kind is K.Word or K.QId or K.RP or K.Str or K.Num)
            { it.Alias = c[n - 1].Name; c = c.GetRange(0, n - 1); }
            bool colRef = c.Count % 2 == 1 && c.Select((x, k) => k % 2 == 0 ? x.IsName : x.Kind == K.Dot).All(b => b);
            if (colRef && it.Alias == null) it.Alias = c[^1].Name;
            it.Expr = Join(c);
            return it;
        }
    }
}
