// Stand-in for SQL Server's T-SQL engine: runs the T-SQL that the plug-in sends (DECLARE, SET/SELECT
// @v = ..., IF [NOT] EXISTS ... BEGIN ... END ELSE, IDENT_CURRENT('T'), SCOPE_IDENTITY(), @-variables
// and parameters) statement by statement on SQLite through Mono.Data.Sqlite.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Mono.Data.Sqlite;

namespace Stubs.SqlServer
{
    /// <summary>One statement's outcome: a result set (Names not null) or a row count (-1: none).</summary>
    internal sealed class StatementResult
    {
        public string[] Names, DeclTypes;
        public List<object[]> Rows = new List<object[]>();
        public int Count = -1;
    }

    internal sealed class TSqlException : Exception
    {
        public TSqlException(string message) : base(message) { }
    }

    internal sealed class TSqlRunner
    {
        static readonly HashSet<string> StatementStarts = new HashSet<string>
            { "select", "insert", "update", "delete", "declare", "set", "if", "begin", "create", "drop", "alter" };

        readonly SqliteConnection con;
        List<string> tk;
        int p;
        Dictionary<string, object> vars;
        Dictionary<string, string> varTypes;
        List<StatementResult> output;

        public TSqlRunner(SqliteConnection connection) { con = connection; }

        /// <summary>Runs a batch; results go to output in order. Throws TSqlException on the first error.</summary>
        public void Run(string sql, IDictionary<string, object> parameters, List<StatementResult> results)
        {
            output = results;
            vars = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            varTypes = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            if (parameters != null) foreach (var kv in parameters) vars[kv.Key] = kv.Value;
            tk = Tokenize(sql);
            p = 0;
            var statements = new List<Node>();
            while (true)
            {
                while (Kw(p) == ";") p++;
                if (p >= tk.Count) break;
                if (Kw(p) == "end" || Kw(p) == "else") throw new TSqlException("Incorrect syntax near '" + tk[p] + "'.");
                statements.Add(ParseStatement());
            }
            // The first SQLite error ends the whole batch here and skips the statements after it,
            // while SQL Server ends only the failing statement for many errors, such as a
            // constraint violation, and runs the rest of the batch.
            try { foreach (var s in statements) Execute(s); }
            catch (SqliteException ex) { throw new TSqlException(ex.Message.Replace("\r", "").Replace("\n", " ").Trim()); }
        }

        // ---- tokens and parsing ----

        class Node { public List<string> Tokens; public List<Node> Block; public Node Then, Else; }

        static List<string> Tokenize(string sql)
        {
            var t = new List<string>();
            int i = 0, n = sql.Length;
            while (i < n)
            {
                char c = sql[i];
                if (char.IsWhiteSpace(c)) { i++; continue; }
                if (c == '-' && i + 1 < n && sql[i + 1] == '-') { while (i < n && sql[i] != '\n') i++; continue; }
                if (c == '/' && i + 1 < n && sql[i + 1] == '*') { int e = sql.IndexOf("*/", i + 2, StringComparison.Ordinal); i = e < 0 ? n : e + 2; continue; }
                if ((c == 'N' || c == 'n') && i + 1 < n && sql[i + 1] == '\'') { i++; c = '\''; } // N'..' is '..'
                int s = i;
                if (c == '\'' || c == '"' || c == '[')
                {
                    char close = c == '[' ? ']' : c;
                    for (i++; i < n; i++)
                        if (sql[i] == close) { if (i + 1 < n && sql[i + 1] == close) i++; else { i++; break; } }
                }
                else if (char.IsLetterOrDigit(c) || c == '_' || c == '@' || c == '#')
                    while (i < n && (char.IsLetterOrDigit(sql[i]) || "_@#$".IndexOf(sql[i]) >= 0 || (sql[i] == '.' && char.IsDigit(c)))) i++;
                else if (i + 1 < n && "<>!|".IndexOf(c) >= 0 && "=>|".IndexOf(sql[i + 1]) >= 0) i += 2;
                else i++;
                t.Add(sql.Substring(s, i - s));
            }
            return t;
        }

        string Kw(int i) { return i < tk.Count ? tk[i].ToLowerInvariant() : ""; }

        Node ParseStatement()
        {
            while (Kw(p) == ";") p++;
            var k = Kw(p);
            if (k == "begin")
            {
                p++;
                var block = new List<Node>();
                while (true)
                {
                    while (Kw(p) == ";") p++;
                    if (p >= tk.Count) throw new TSqlException("Incorrect syntax: BEGIN without END.");
                    if (Kw(p) == "end") { p++; break; }
                    block.Add(ParseStatement());
                }
                return new Node { Block = block };
            }
            if (k == "if")
            {
                p++;
                var node = new Node { Tokens = Collect(true) };
                if (node.Tokens.Count == 0 || p >= tk.Count) throw new TSqlException("Incorrect syntax near 'IF'.");
                node.Then = ParseStatement();
                int save = p;
                while (Kw(p) == ";") p++;
                if (Kw(p) == "else") { p++; node.Else = ParseStatement(); } else p = save;
                return node;
            }
            if (k == "else" || k == "end" || k == "") throw new TSqlException("Incorrect syntax near '" + (k == "" ? "end of batch" : tk[p]) + "'.");
            return new Node { Tokens = Collect(false) };
        }

        /// <summary>Takes tokens up to where the next statement starts (T-SQL needs no semicolons).</summary>
        List<string> Collect(bool condition)
        {
            var r = new List<string>();
            int depth = 0, cases = 0;
            string first = condition ? "if" : Kw(p);
            bool sawValues = false;
            while (p < tk.Count)
            {
                var k = Kw(p);
                if ((r.Count > 0 || condition) && depth == 0 && cases == 0)
                {
                    if (k == ";" || k == "end" || k == "else") break;
                    if (StatementStarts.Contains(k))
                    {
                        string prev = r.Count > 0 ? r[r.Count - 1].ToLowerInvariant() : "";
                        bool continues = (k == "select" && (prev == "union" || prev == "all" || prev == "except" || prev == "intersect"
                                                            || (first == "insert" && !sawValues)))
                                         || (k == "set" && first == "update");
                        if (!continues) break;
                    }
                }
                if (k == "(") depth++;
                else if (k == ")") depth--;
                else if (k == "case") cases++;
                else if (k == "end") cases--;
                else if (k == "values") sawValues = true;
                r.Add(tk[p++]);
            }
            return r;
        }

        // ---- execution ----

        void Execute(Node n)
        {
            if (n.Block != null) { foreach (var s in n.Block) Execute(s); return; }
            if (n.Then != null)
            {
                var v = Scalar(new[] { "select", "case", "when" }.Concat(n.Tokens).Concat(new[] { "then", "1", "else", "0", "end" }).ToList());
                if (Convert.ToInt64(v) == 1) Execute(n.Then);
                else if (n.Else != null) Execute(n.Else);
                return;
            }
            var t = n.Tokens;
            var k = t[0].ToLowerInvariant();
            if (k == "declare") { Declare(t); return; }
            if (k == "set")
            {
                // SET options such as NOCOUNT or XACT_ABORT have no effect here, so row counts are
                // still reported, while SQL Server leaves them out under SET NOCOUNT ON.
                if (t.Count > 3 && IsVariable(t[1]) && t[2] == "=")
                    Assign(new List<string> { t[1] }, new[] { "select" }.Concat(t.Skip(3)).ToList());
                return; // SET NOCOUNT ON and other options: nothing to do
            }
            if (k == "select" && t.Count > 3 && IsVariable(t[1]) && t[2] == "=") { SelectAssign(t); return; }
            using (var cmd = Command(t))
            using (var reader = cmd.ExecuteReader())
            {
                var res = new StatementResult();
                if (reader.FieldCount > 0)
                {
                    res.Names = new string[reader.FieldCount];
                    res.DeclTypes = new string[reader.FieldCount];
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        res.Names[i] = reader.GetName(i);
                        res.DeclTypes[i] = reader.GetDataTypeName(i) ?? "";
                    }
                    while (reader.Read())
                    {
                        var row = new object[reader.FieldCount];
                        reader.GetValues(row);
                        res.Rows.Add(row);
                    }
                    res.Count = res.Rows.Count;
                }
                else res.Count = reader.RecordsAffected;
                output.Add(res);
            }
        }

        static bool IsVariable(string token) { return token.StartsWith("@") && !token.StartsWith("@@"); }

        static List<List<string>> SplitTopLevel(List<string> t, int from, int to)
        {
            var parts = new List<List<string>> { new List<string>() };
            int depth = 0;
            for (int i = from; i < to; i++)
            {
                if (t[i] == "(") depth++;
                else if (t[i] == ")") depth--;
                if (t[i] == "," && depth == 0) parts.Add(new List<string>());
                else parts[parts.Count - 1].Add(t[i]);
            }
            return parts;
        }

        void Declare(List<string> t)
        {
            foreach (var part in SplitTopLevel(t, 1, t.Count))
            {
                if (part.Count < 2 || !IsVariable(part[0])) throw new TSqlException("Incorrect syntax near 'DECLARE'.");
                vars[part[0]] = null;
                varTypes[part[0]] = part[part[1].ToLowerInvariant() == "as" ? 2 : 1].ToLowerInvariant();
                int eq = part.IndexOf("=");
                if (eq > 0) Assign(new List<string> { part[0] }, new[] { "select" }.Concat(part.Skip(eq + 1)).ToList());
            }
        }

        void SelectAssign(List<string> t)
        {
            int depth = 0, end = t.Count;
            for (int i = 1; i < t.Count; i++)
            {
                if (t[i] == "(") depth++;
                else if (t[i] == ")") depth--;
                else if (depth == 0 && t[i].ToLowerInvariant() == "from") { end = i; break; }
            }
            var names = new List<string>();
            var query = new List<string> { "select" };
            foreach (var item in SplitTopLevel(t, 1, end))
            {
                if (item.Count < 3 || !IsVariable(item[0]) || item[1] != "=") throw new TSqlException("A SELECT statement that assigns a value to a variable must not be combined with data-retrieval operations.");
                if (names.Count > 0) query.Add(",");
                names.Add(item[0]);
                query.AddRange(item.Skip(2));
            }
            query.AddRange(t.Skip(end));
            Assign(names, query);
        }

        /// <summary>Runs the query; each row assigns its columns to the variables (the last row wins, no row leaves them).</summary>
        void Assign(List<string> names, List<string> query)
        {
            foreach (var name in names) if (!vars.ContainsKey(name)) throw Undeclared(name);
            using (var cmd = Command(query))
            using (var reader = cmd.ExecuteReader())
                while (reader.Read())
                    for (int i = 0; i < names.Count; i++)
                    {
                        object v = reader.IsDBNull(i) ? null : reader.GetValue(i);
                        string type;
                        // Of the declared type only int types and bit are applied, and only as a
                        // conversion to long: a bit variable given 5 holds 5 here, where SQL
                        // Server stores 1, and character or decimal variables keep whatever SQLite
                        // returned, with no length or scale applied.
                        if (v != null && varTypes.TryGetValue(names[i], out type) && (type.EndsWith("int") || type == "bit"))
                            v = Convert.ToInt64(v, CultureInfo.InvariantCulture);
                        vars[names[i]] = v;
                    }
        }

        object Scalar(List<string> query)
        {
            using (var cmd = Command(query))
            {
                var v = cmd.ExecuteScalar();
                return v is DBNull ? null : v;
            }
        }

        static TSqlException Undeclared(string name) { return new TSqlException("Must declare the scalar variable \"" + name + "\"."); }

        /// <summary>The statement as SQLite text, with IDENT_CURRENT and SCOPE_IDENTITY rewritten and the variables bound.</summary>
        SqliteCommand Command(List<string> t)
        {
            var cmd = con.CreateCommand();
            var sql = new System.Text.StringBuilder();
            string limit = null;
            if (t.Count > 2 && t[0].ToLowerInvariant() == "select" && t[1].ToLowerInvariant() == "top")
            {
                // select top N ... (or top (N)) is select ... limit N
                bool paren = t[2] == "(";
                limit = t[paren ? 3 : 2];
                t = new[] { t[0] }.Concat(t.Skip(paren ? 5 : 3)).ToList();
            }
            for (int i = 0; i < t.Count; i++)
            {
                string s = t[i], lower = s.ToLowerInvariant();
                // A table that has had no insert yet has no sqlite_sequence row, so this yields
                // NULL, where SQL Server's IDENT_CURRENT gives the table's seed.
                if (lower == "ident_current" && i + 3 < t.Count && t[i + 1] == "(" && t[i + 3] == ")")
                {
                    // numeric, as SQL Server gives it: a REAL expression goes out as numeric
                    s = "(select cast(seq as real) from sqlite_sequence where name = " + t[i + 2] + " collate nocase)";
                    i += 3;
                }
                else if (lower == "scope_identity" && i + 2 < t.Count && t[i + 1] == "(" && t[i + 2] == ")")
                {
                    // the row id of this batch's last insert (batches run one at a time), numeric as SQL Server gives it
                    s = "cast(last_insert_rowid() as real)";
                    // last_insert_rowid() is the connection's latest insert, from an earlier batch
                    // too, or 0 if there was none, where SQL Server's SCOPE_IDENTITY() gives NULL
                    // when the current scope has made no insert.
                    i += 2;
                }
                else if (lower == "getdate" && i + 2 < t.Count && t[i + 1] == "(" && t[i + 2] == ")")
                {
                    // GETDATE() becomes SQLite local time as text with whole seconds, where SQL
                    // Server returns a datetime value with milliseconds.
                    s = "datetime('now', 'localtime')";
                    i += 2;
                }
                else if (IsVariable(s))
                {
                    object v;
                    if (!vars.TryGetValue(s, out v)) throw Undeclared(s);
                    if (!cmd.Parameters.Contains(s)) cmd.Parameters.AddWithValue(s, ToSqlite(v));
                }
                if (sql.Length > 0 && s != "." && t[i - 1] != ".") sql.Append(' ');
                sql.Append(s);
            }
            if (limit != null) sql.Append(" limit ").Append(limit);
            cmd.CommandText = sql.ToString();
            return cmd;
        }

        static object ToSqlite(object v)
        {
            if (v == null || v is DBNull) return DBNull.Value;
            if (v is bool) return (bool)v ? 1L : 0L;
            if (v is DateTime) return ((DateTime)v).ToString("yyyy-MM-dd HH:mm:ss.FFF", CultureInfo.InvariantCulture);
            if (v is Guid) return v.ToString();
            // Decimals are stored as doubles, so values beyond about 15 significant digits lose
            // precision here, unlike SQL Server's exact decimal.
            if (v is decimal || v is float) return Convert.ToDouble(v, CultureInfo.InvariantCulture);
            if (v is int || v is short || v is byte) return Convert.ToInt64(v);
            return v;
        }
    }
}
