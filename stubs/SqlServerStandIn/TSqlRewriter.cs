// Stand-in for SQL Server for local runs and tests: rewrites T-SQL batches into SQLite statements.
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

namespace SqlServerStandIn;

enum K { Word, QId, Str, Num, Param, Op, LP, RP, Comma, Dot, Semi }

sealed class Tok
{
    public readonly K Kind; public readonly string Text;   // QId keeps its [] or "" delimiters, Str its quotes (no N)
    public Tok(K kind, string text) { Kind = kind; Text = text; }
    public bool Is(string w) => Kind == K.Word && string.Equals(Text, w, StringComparison.OrdinalIgnoreCase);
    public bool IsAny(params string[] ws) => ws.Any(Is);
    public bool IsName => Kind == K.Word || Kind == K.QId;
    public string Name => Kind == K.QId ? Text.Substring(1, Text.Length - 2) : Text;
    public string StrValue => Text.Substring(1, Text.Length - 2).Replace("''", "'");
    public static Tok Str(string v) => new(K.Str, "'" + v.Replace("'", "''") + "'");
    public static Tok W(string w) => new(K.Word, w);
    public override string ToString() => Text;
}

enum StmtKind { Select, Insert, Update, Delete, Ddl, Ignore, Begin, Commit, Rollback, Other }

sealed class SelItem { public string Expr, Alias; public bool Star; }

sealed class Rewritten
{
    public string Sql; public StmtKind Kind;
    public List<SelItem> Items;                       // select list of the outermost SELECT
    public Dictionary<string, string> AliasExpr = new(StringComparer.OrdinalIgnoreCase);
    public HashSet<string> DateParams = new(StringComparer.OrdinalIgnoreCase);
}

interface ISchemaInfo { bool IsDateCol(string col); bool IsTextCol(string col); IReadOnlyList<string> TableCols(string table); }

static class TSqlRewriter
{
    static readonly string[] Hints = { "nolock", "readuncommitted", "rowlock", "updlock", "holdlock", "readpast", "tablock", "paglock", "xlock" };
    static readonly HashSet<string> Starters = new(StringComparer.OrdinalIgnoreCase)
    { "select", "insert", "update", "delete", "set", "declare", "if", "begin", "commit", "rollback", "create", "drop",
      "alter", "truncate", "use", "print", "exec", "execute", "with", "save", "return", "while", "merge" };
    static readonly HashSet<string> ConcatReset = new(StringComparer.OrdinalIgnoreCase)
    { "as", "from", "where", "and", "or", "then", "else", "when", "end", "on", "order", "group", "having", "union",
      "set", "values", "by", "like", "in", "is", "not", "select", "case", "between" };
    // Stored datetime text: 'yyyy-MM-dd HH:mm:ss' plus '.f..' only when there are milliseconds, trailing zeros
    // dropped, so each instant has one spelling and text order is time order.
    public const string NowExpr = "(strftime('%Y-%m-%d %H:%M:%S','now','localtime')||rtrim(rtrim(substr(strftime('%f','now'),3),'0'),'.'))";

    // ---------- dates ----------
    static readonly Regex DateRx = new(
        @"^\s*(?:(?<y>\d{4})[-/.](?<m>\d{1,2})[-/.](?<d>\d{1,2})|(?<m>\d{1,2})[-/.](?<d>\d{1,2})[-/.](?<y>\d{4})|(?<y>\d{4})(?<m>\d{2})(?<d>\d{2}))" +
        @"(?:(?:\s+|T)(?<ap1>上午|下午)?(?<H>\d{1,2}):(?<M>\d{1,2})(?::(?<S>\d{1,2})(?:\.(?<F>\d{1,7}))?)?\s*(?<ap>[AaPp][Mm]|上午|下午)?)?\s*$",
        RegexOptions.Compiled);
    public static readonly Regex CanonRx = new(@"^\d{4}-\d\d-\d\d \d\d:\d\d:\d\d(\.\d+)?$", RegexOptions.Compiled);

    public static string Canon(DateTime d) => d.ToString("yyyy-MM-dd HH:mm:ss.FFF", CultureInfo.InvariantCulture);

    public static bool TryParseDate(string s, out DateTime d)
    {
        d = default;
        var m = DateRx.Match(s ?? "");
        if (!m.Success) return false;
        int G(string g) => m.Groups[g].Success ? int.Parse(m.Groups[g].Value, CultureInfo.InvariantCulture) : 0;
        int h = G("H");
        string ap = m.Groups["ap"].Success ? m.Groups["ap"].Value : m.Groups["ap1"].Value;
        bool pm = ap.Equals("pm", StringComparison.OrdinalIgnoreCase) || ap == "下午";
        bool am = ap.Equals("am", StringComparison.OrdinalIgnoreCase) || ap == "上午";
        if (pm && h < 12) h += 12; else if (am && h == 12) h = 0;
        double frac = m.Groups["F"].Success ? double.Parse("0." + m.Groups["F"].Value, CultureInfo.InvariantCulture) : 0;
        try { d = new DateTime(G("y"), G("m"), G("d"), h, G("M"), G("S")).AddMilliseconds(Math.Round(frac * 1000)); return true; }
        catch (ArgumentException) { return false; }
    }

    // ---------- tokens ----------
    public static List<string> SplitGo(string script) =>
        Regex.Split(script, @"^[ \t]*GO[ \t]*(?:\d+[ \t]*)?\r?$", RegexOptions.Multiline | RegexOptions.IgnoreCase)
             .Where(b => b.Trim().Length > 0).ToList();

    public static List<Tok> Tokenize(string s)
    {
        var r = new List<Tok>();
        int i = 0, n = s.Length;
        while (i < n)
        {
            char c = s[i];
            if (char.IsWhiteSpace(c)) { i++; continue; }
            if (c == '-' && i + 1 < n && s[i + 1] == '-') { while (i < n && s[i] != '\n') i++; continue; }
            if (c == '/' && i + 1 < n && s[i + 1] == '*') { int e = s.IndexOf("*/", i + 2, StringComparison.Ordinal); i = e < 0 ? n : e + 2; continue; }
            int st = i;
            if ((c == 'N' || c == 'n') && i + 1 < n && s[i + 1] == '\'') { i++; st = i; c = '\''; }
            if (c == '\'')
            {
                i++;
                while (i < n) { if (s[i] == '\'') { if (i + 1 < n && s[i + 1] == '\'') i += 2; else break; } else i++; }
                if (i >= n) throw new SqlError(105, "Unclosed quotation mark after the character string '" + s.Substring(st) + "'.");
                r.Add(new Tok(K.Str, s.Substring(st, ++i - st))); continue;
            }
            if (c == '[' || c == '"')
            {
                char close = c == '[' ? ']' : '"'; i++;
                while (i < n) { if (s[i] == close) { if (i + 1 < n && s[i + 1] == close) i += 2; else break; } else i++; }
                if (i >= n) throw new SqlError(105, "Unclosed quotation mark after the identifier '" + s.Substring(st) + "'.");
                r.Add(new Tok(K.QId, s.Substring(st, ++i - st))); continue;
            }
            if (c == '@')
            {
                i++; while (i < n && (char.IsLetterOrDigit(s[i]) || s[i] is '_' or '@' or '#' or '$')) i++;
                r.Add(new Tok(K.Param, s.Substring(st, i - st))); continue;
            }
            if (c == '0' && i + 1 < n && (s[i + 1] == 'x' || s[i + 1] == 'X'))
            {
                i += 2; while (i < n && Uri.IsHexDigit(s[i])) i++;
                r.Add(new Tok(K.Num, "X'" + s.Substring(st + 2, i - st - 2) + "'")); continue;
            }
            if (char.IsDigit(c) || (c == '.' && i + 1 < n && char.IsDigit(s[i + 1])))
            {
                while (i < n && (char.IsDigit(s[i]) || s[i] == '.')) i++;
                if (i < n && (s[i] == 'e' || s[i] == 'E') && i + 1 < n && (char.IsDigit(s[i + 1]) || s[i + 1] is '+' or '-'))
                { i += 2; while (i < n && char.IsDigit(s[i])) i++; }
                r.Add(new Tok(K.Num, s.Substring(st, i - st))); continue;
            }
            if (char.IsLetter(c) || c == '_' || c == '#')
            {
                while (i < n && (char.IsLetterOrDigit(s[i]) || s[i] is '_' or '$' or '#')) i++;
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

    static int MatchBack(List<Tok> s, int rp)
    {
        int d = 0;
        for (int i = rp; i >= 0; i--)
        {
            if (s[i].Kind == K.RP) d++;
            else if (s[i].Kind == K.LP && --d == 0) return i;
        }
        return -1;
    }

    // ---------- statements ----------
    /// <summary>Splits a batch into statements; T-SQL needs no ';' between them.</summary>
    public static List<List<Tok>> SplitStatements(List<Tok> toks)
    {
        var res = new List<List<Tok>>(); var cur = new List<Tok>();
        int depth = 0; string first = null; bool insertBody = false, cteMain = false;
        for (int i = 0; i < toks.Count; i++)
        {
            var t = toks[i];
            if (t.Kind == K.Semi && depth == 0) { Flush(); continue; }
            if (depth == 0 && t.Kind == K.Word && Starters.Contains(t.Text) && cur.Count > 0)
            {
                var prev = cur[^1]; string w = t.Text.ToLowerInvariant(); bool cont = false;
                if (w == "select")
                    cont = prev.IsAny("union", "all", "except", "intersect", "as") || (first == "insert" && !insertBody) || (first == "with" && !cteMain);
                else if (w == "set") cont = first == "update";
                else if (w is "update" or "delete") cont = prev.Is("on");
                else if (w == "with") cont = i + 1 >= toks.Count || toks[i + 1].Kind == K.LP;
                else if (w is "commit" or "rollback" or "begin" or "save") cont = false;
                if (!cont) Flush();
            }
            if (t.Kind == K.LP) depth++; else if (t.Kind == K.RP) depth--;
            if (cur.Count == 0) first = t.Text.ToLowerInvariant();
            if (depth == 0 && first == "insert" && t.IsAny("values", "select", "default")) insertBody = true;
            if (depth == 0 && first == "with" && t.Is("select")) cteMain = true;
            cur.Add(t);
        }
        Flush();
        return res;
        void Flush() { if (cur.Count > 0) res.Add(cur); cur = new List<Tok>(); insertBody = cteMain = false; first = null; }
    }

    static StmtKind KindOf(List<Tok> s)
    {
        var f = s[0];
        if (f.Kind == K.LP || f.IsAny("select", "with")) return StmtKind.Select;
        if (f.Is("insert")) return StmtKind.Insert;
        if (f.Is("update")) return StmtKind.Update;
        if (f.IsAny("delete", "truncate")) return StmtKind.Delete;
        if (f.IsAny("create", "alter", "drop")) return StmtKind.Ddl;
        if (f.IsAny("set", "use", "print")) return StmtKind.Ignore;
        if (f.Is("begin") && s.Count > 1 && s[1].IsAny("tran", "transaction")) return StmtKind.Begin;
        if (f.Is("commit")) return StmtKind.Commit;
        if (f.Is("rollback")) return StmtKind.Rollback;
        return StmtKind.Other;
    }

    // ---------- rewriting ----------
    public static Rewritten Rewrite(List<Tok> s, ISchemaInfo sch, Func<string, bool> isStrParam)
    {
        var r = new Rewritten { Kind = KindOf(s) };
        if (r.Kind is StmtKind.Ignore or StmtKind.Begin or StmtKind.Commit or StmtKind.Rollback) return r;
        if (s[0].Is("create") && s.Count > 1 && s[1].Is("table")) s = RewriteCreate(s);
        if (s[0].Is("truncate")) s = new List<Tok> { Tok.W("DELETE"), Tok.W("FROM") }.Concat(s.Skip(2)).ToList();
        var ctx = DateContext(s, sch, r.Kind);
        var o = new List<Tok>();
        var tops = new Stack<(int depth, List<Tok> n)>();
        var concat = new HashSet<int>();
        var jump = new Dictionary<int, int>();   // token index -> index to continue from (CAST ... AS type)
        int depth = 0;
        bool Stringy(int j, int step)       // operand of '+' ending (step -1) or starting (step 1) at j is text
        {
            if (j < 0 || j >= s.Count) return false;
            if (s[j].Kind == K.Str || s[j].Kind == K.Param && isStrParam(s[j].Text)) return true;
            if (step > 0) while (j + 2 < s.Count && s[j + 1].Kind == K.Dot && s[j + 2].IsName) j += 2;
            return s[j].IsName && !(j + 1 < s.Count && s[j + 1].Kind == K.LP) && sch.IsTextCol(s[j].Name);
        }
        for (int i = 0; i < s.Count; i++)
        {
            if (jump.TryGetValue(i, out int to)) { i = to - 1; continue; }
            var t = s[i]; var nx = i + 1 < s.Count ? s[i + 1] : null;
            if (t.IsName && t.Name.Equals("dbo", StringComparison.OrdinalIgnoreCase) && nx?.Kind == K.Dot) { i++; continue; }
            switch (t.Kind)
            {
                case K.Str:
                    o.Add(ctx.Contains(i) && TryParseDate(t.StrValue, out var d) ? Tok.Str(Canon(d)) : t); continue;
                case K.Param:
                    switch (t.Text.ToLowerInvariant())
                    {
                        case "@@identity": o.AddRange(Tokenize("last_insert_rowid()")); continue;
                        case "@@rowcount": o.AddRange(Tokenize("changes()")); continue;
                        case "@@error": case "@@trancount": o.Add(new Tok(K.Num, "0")); continue;
                    }
                    if (ctx.Contains(i)) r.DateParams.Add(t.Text);
                    o.Add(t); continue;
                case K.LP:
                    if (nx != null && nx.IsAny(Hints) && i + 2 < s.Count && s[i + 2].Kind == K.RP) { i += 2; continue; }
                    depth++; o.Add(t); continue;
                case K.RP:
                    while (tops.Count > 0 && tops.Peek().depth == depth) { o.Add(Tok.W("LIMIT")); o.AddRange(tops.Pop().n); }
                    concat.RemoveWhere(x => x >= depth); depth--; o.Add(t); continue;
                case K.Comma: concat.Remove(depth); o.Add(t); continue;
                case K.Op:
                    if (t.Text == "+" && (concat.Contains(depth) || Stringy(i - 1, -1) || Stringy(i + 1, 1)))
                    { concat.Add(depth); o.Add(new Tok(K.Op, "||")); continue; }
                    if (t.Text is "=" or "<" or ">" or "<=" or ">=" or "<>" or "!=") concat.Remove(depth);
                    o.Add(t); continue;
                case K.Word: break;
                default: o.Add(t); continue;
            }
            string w = t.Text.ToLowerInvariant();
            if (ConcatReset.Contains(w)) concat.Remove(depth);
            if (w == "select")
            {
                o.Add(t);
                while (i + 1 < s.Count && s[i + 1].IsAny("distinct", "all")) o.Add(s[++i]);
                if (i + 2 < s.Count && s[i + 1].Is("top"))
                {
                    i++;
                    List<Tok> n;
                    if (s[i + 1].Kind == K.LP) { int m = Match(s, i + 1); n = s.GetRange(i + 2, m - i - 2); i = m; }
                    else n = new List<Tok> { s[++i] };
                    if (i + 1 < s.Count && s[i + 1].Is("percent")) i++;
                    if (i + 2 < s.Count && s[i + 1].Is("with") && s[i + 2].Is("ties")) i += 2;
                    tops.Push((depth, n));
                }
                continue;
            }
            if (w == "with" && nx?.Kind == K.LP && i + 2 < s.Count && s[i + 2].IsAny(Hints)) { i = Match(s, i + 1); continue; }
            if (nx?.Kind == K.LP)
            {
                switch (w)
                {
                    case "isnull": o.Add(Tok.W("ifnull")); continue;
                    case "len": o.Add(Tok.W("length")); continue;
                    case "left": case "right": o.Add(Tok.W("t_" + w)); continue;
                    case "getdate": case "sysdatetime": case "current_timestamp":
                        o.AddRange(Tokenize(NowExpr)); i = Match(s, i + 1); continue;
                    case "getutcdate": case "sysutcdatetime":
                        o.AddRange(Tokenize(NowExpr.Replace(",'localtime'", ""))); i = Match(s, i + 1); continue;
                    case "scope_identity": case "ident_current":
                        o.AddRange(Tokenize("last_insert_rowid()")); i = Match(s, i + 1); continue;
                    case "dateadd": case "datediff": case "datepart": case "datename":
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
                    case "cast":
                        {
                            int m = Match(s, i + 1), a = -1, d0 = 0;
                            for (int j = i + 2; j < m; j++)
                            {
                                d0 += s[j].Kind == K.LP ? 1 : s[j].Kind == K.RP ? -1 : 0;
                                if (d0 == 0 && s[j].Is("as")) a = j;
                            }
                            if (a > 0 && a + 1 < m && s[a + 1].Name.ToLowerInvariant() is "datetime" or "date" or "smalldatetime" or "datetime2")
                            {
                                o.Add(Tok.W("convert")); o.Add(s[++i]); depth++; o.Add(Tok.Str(s[a + 1].Name)); o.Add(new Tok(K.Comma, ","));
                                jump[a] = m; continue;
                            }
                            break;
                        }
                }
            }
            if (w == "max" && i > 0 && s[i - 1].Kind == K.LP && nx?.Kind == K.RP) { o.Add(new Tok(K.Num, "-1")); continue; }
            if (w is "clustered" or "nonclustered") continue;
            if (w == "collate" && nx != null && !nx.IsAny("nocase", "binary", "rtrim")) { i++; continue; }
            o.Add(t);
        }
        while (tops.Count > 0) { o.Add(Tok.W("LIMIT")); o.AddRange(tops.Pop().n); }
        r.Sql = Join(o);
        if (r.Kind == StmtKind.Select) { r.Items = SelectItems(o); Aliases(o, r.AliasExpr); }
        return r;
    }

    /// <summary>Indexes of string literals / parameters that are compared with or assigned to datetime columns.</summary>
    static HashSet<int> DateContext(List<Tok> s, ISchemaInfo sch, StmtKind kind)
    {
        var set = new HashSet<int>();
        static bool Cmp(Tok t) => t.Kind == K.Op && t.Text is "=" or "<" or ">" or "<=" or ">=" or "<>" or "!=";
        bool DateFn(int lp, int rp) => lp > 0 && (s[lp - 1].IsAny("dateadd", "getdate")
            || s[lp - 1].Is("convert") && s[lp + 1].IsAny("datetime", "date", "smalldatetime", "datetime2")
            || s[lp - 1].Is("cast") && s[rp - 1].IsAny("datetime", "date", "smalldatetime", "datetime2"));
        bool Left(int j)
        {
            if (j < 0) return false;
            if (s[j].IsName) return sch.IsDateCol(s[j].Name);
            return s[j].Kind == K.RP && DateFn(MatchBack(s, j), j);
        }
        bool Right(int j)
        {
            if (j >= s.Count || !s[j].IsName) return false;
            int k = j; while (k + 2 < s.Count && s[k + 1].Kind == K.Dot && s[k + 2].IsName) k += 2;
            if (k + 1 < s.Count && s[k + 1].Kind == K.LP) return DateFn(k + 1, Match(s, k + 1));
            return sch.IsDateCol(s[k].Name);
        }
        for (int i = 0; i < s.Count; i++)
        {
            if (s[i].Kind is not (K.Str or K.Param)) continue;
            if (i >= 2 && (Cmp(s[i - 1]) || s[i - 1].Is("between")) && Left(i - 2)
                || i + 2 < s.Count && Cmp(s[i + 1]) && Right(i + 2)
                || i >= 4 && s[i - 1].Is("and") && s[i - 3].Is("between") && Left(i - 4)) set.Add(i);
        }
        if (kind == StmtKind.Insert)
        {
            int p = 1; if (p < s.Count && s[p].Is("into")) p++;
            int k = p; while (k + 2 < s.Count && s[k + 1].Kind == K.Dot && s[k + 2].IsName) k += 2;
            if (k >= s.Count) return set;
            IReadOnlyList<string> cols = sch.TableCols(s[k].Name); p = k + 1;
            if (p < s.Count && s[p].Kind == K.LP)
            {
                int e = Match(s, p);
                cols = s.GetRange(p + 1, e - p - 1).Where(x => x.IsName).Select(x => x.Name).ToList(); p = e + 1;
            }
            if (p < s.Count && s[p].Is("values"))
                for (p++; p < s.Count && s[p].Kind == K.LP; p++)
                {
                    int e = Match(s, p), c = 0, start = p + 1, d = 0;
                    for (int j = p + 1; j <= e; j++)
                    {
                        if (s[j].Kind == K.LP) d++;
                        else if (j < e && s[j].Kind == K.RP) d--;
                        else if (d == 0 && (s[j].Kind == K.Comma || j == e))
                        {
                            if (j - start == 1 && s[start].Kind is K.Str or K.Param && c < cols.Count && sch.IsDateCol(cols[c])) set.Add(start);
                            c++; start = j + 1;
                        }
                    }
                    p = e + 1;
                    if (p >= s.Count || s[p].Kind != K.Comma) break;
                }
        }
        return set;
    }

    /// <summary>CREATE TABLE: IDENTITY column becomes INTEGER PRIMARY KEY AUTOINCREMENT, text columns compare without case.</summary>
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
        bool ident = defs.Any(df => df.Any(t => t.Is("identity")));
        var res = s.GetRange(0, lp + 1);
        foreach (var df in defs.Where(x => x.Count > 0))
        {
            var nd = new List<Tok>();
            if (df[0].IsAny("constraint", "primary", "unique", "foreign", "check", "index"))
            {
                if (ident && df.Any(t => t.Is("primary"))) continue;
                for (int q = 0; q < df.Count; q++)
                {
                    if (df[q].Is("with") && q + 1 < df.Count && df[q + 1].Kind == K.LP) { q = Match(df, q + 1); continue; }
                    if (df[q].Is("on") && q + 1 < df.Count && df[q + 1].Name.Equals("primary", StringComparison.OrdinalIgnoreCase)) { q++; continue; }
                    nd.Add(df[q]);
                }
            }
            else
            {
                nd.Add(df[0]);
                int te = 1;
                if (te < df.Count && df[te].IsName && !df[te].IsAny("not", "null", "default", "primary", "constraint", "identity"))
                { te++; if (te < df.Count && df[te].Kind == K.LP) te = Match(df, te) + 1; }
                string type = te > 1 ? df[1].Name.ToLowerInvariant() : "";
                bool hasIdent = df.Any(t => t.Is("identity"));
                if (hasIdent) nd.AddRange(Tokenize("INTEGER PRIMARY KEY AUTOINCREMENT"));
                else if (te > 1)
                {
                    nd.Add(Tok.W(df[1].Name)); nd.AddRange(df.GetRange(2, te - 2));
                    if (type.Contains("char") || type.Contains("text")) nd.AddRange(Tokenize("COLLATE NOCASE"));
                }
                for (int q = te; q < df.Count; q++)
                {
                    var t = df[q];
                    if (t.Is("identity")) { if (q + 1 < df.Count && df[q + 1].Kind == K.LP) q = Match(df, q + 1); continue; }
                    if (hasIdent && t.Is("primary") && q + 1 < df.Count && df[q + 1].Is("key")) { q++; continue; }
                    if (t.IsAny("clustered", "nonclustered", "rowguidcol")) continue;
                    if (t.Is("collate")) { q++; continue; }
                    nd.Add(t);
                }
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
        while (start < o.Count && o[start].IsAny("distinct", "all")) start++;
        var items = new List<SelItem>(); var cur = new List<Tok>(); d = 0;
        for (int i = start; i < o.Count; i++)
        {
            var t = o[i];
            if (t.Kind == K.LP) d++; else if (t.Kind == K.RP) d--;
            if (d == 0 && t.IsAny("from", "where", "order", "group", "union", "limit", "having", "into", "except", "intersect")) break;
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

    static void Aliases(List<Tok> o, Dictionary<string, string> map)
    {
        for (int i = 1; i + 1 < o.Count; i++)
        {
            if (!o[i].Is("as") || !(o[i + 1].IsName || o[i + 1].Kind == K.Str)) continue;
            int d = 0, j = i - 1;
            for (; j >= 0; j--)
            {
                if (o[j].Kind == K.RP) d++;
                else if (o[j].Kind == K.LP) { if (d == 0) break; d--; }
                else if (d == 0 && (o[j].Kind == K.Comma || o[j].IsAny("select", "distinct", "all"))) break;
            }
            string alias = o[i + 1].Kind == K.Str ? o[i + 1].StrValue : o[i + 1].Name;
            if (j < i - 1) map.TryAdd(alias, Join(o.GetRange(j + 1, i - j - 1)));
        }
    }
}
