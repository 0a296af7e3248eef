// Stand-in for SQL Server, used because SQL Server can't be had on this machine.
// The SQLite side: light T-SQL rewriting, sysobjects/syscolumns/systypes over SQLite's catalog,
// stored procedures kept in a bookkeeping table, and statement execution.
using System.Data;
using System.Globalization;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

/// <summary>One result of a batch: a result set (Rows != null) or a rows-affected count.</summary>
sealed class Result
{
    public string[] Names, Decl;   // Decl: the column's declared SQLite type, "" when it has none
    public List<object[]> Rows;    // values are long, double, string, byte[] or DBNull
    public long Count = -1;
}

sealed class SqlEngine : IDisposable
{
    const RegexOptions RO = RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.CultureInvariant;
    // String literals and comments are matched first and kept as they are; the other alternatives are rewritten.
    static readonly Regex Rw = new(@"'(?:[^']|'')*'|--[^\n]*|/\*.*?\*/|(?<![\w@#$])N(?=')|(?:\[dbo\]|\bdbo)\s*\.\s*" +
        @"|\bSET\s+\w+(?:\s*,\s*\w+)*\s+(?:ON|OFF)\b\s*;?|\b(?<tran>BEGIN|COMMIT|ROLLBACK)\s+TRAN\b|\b(?<isnull>ISNULL)\s*\(" +
        @"|(?<ident>\bSCOPE_IDENTITY\s*\(\s*\)|@@IDENTITY\b)|(?<max>\(\s*max\s*\))", RO);
    static readonly Regex CreateProc = new(@"^\s*(CREATE|ALTER|CREATE\s+OR\s+ALTER)\s+PROC(?:EDURE)?\s+(?:\[?dbo\]?\s*\.\s*)?\[?(\w+)\]?(.*?)(?<!@)\bAS\b(.*)$", RO);
    static readonly Regex DropProc = new(@"^\s*DROP\s+PROC(?:EDURE)?\s+(IF\s+EXISTS\s+)?(?:\[?dbo\]?\s*\.\s*)?\[?(\w+)\]?\s*;?\s*$", RO);
    static readonly Regex ExecProc = new(@"^\s*EXEC(?:UTE)?\s+(?:\[?dbo\]?\s*\.\s*)?\[?(\w+)\]?(.*?)\s*;?\s*$", RO);
    static readonly Regex BeginEnd = new(@"^\s*BEGIN\b(?!\s+TRAN)(.*)\bEND\s*;?\s*$", RO);
    static readonly Regex Catalog = new(@"\b(sysobjects|syscolumns|systypes|object_id)\b", RO);
    static readonly Regex Dml = new(@"\b(INSERT|UPDATE|DELETE|REPLACE)\b", RO);
    static readonly Regex TypeRx = new(@"^\s*\[?(\w+)\]?\s*(?:\(\s*(max|-1|\d+)\s*(?:,\s*\d+\s*)?\))?", RO);
    // SQL Server base types: name -> (xtype, length in bytes; for sized types the bytes per declared unit)
    static readonly Dictionary<string, (int x, int len)> Types = new(StringComparer.OrdinalIgnoreCase)
    {
        ["int"] = (56, 4), ["smallint"] = (52, 2), ["bigint"] = (127, 8), ["tinyint"] = (48, 1), ["bit"] = (104, 1),
        ["float"] = (62, 8), ["real"] = (59, 4), ["decimal"] = (106, 9), ["numeric"] = (108, 9), ["money"] = (60, 8),
        ["datetime"] = (61, 8), ["date"] = (40, 3), ["time"] = (41, 5), ["datetime2"] = (42, 8), ["char"] = (175, 1),
        ["varchar"] = (167, 1), ["nchar"] = (239, 2), ["nvarchar"] = (231, 2), ["text"] = (35, 16), ["ntext"] = (99, 16),
        ["binary"] = (173, 1), ["varbinary"] = (165, 1), ["uniqueidentifier"] = (36, 16),
    };
    const string UserObjects = "m.type IN ('table','view') AND m.name NOT LIKE 'sqlite!_%' ESCAPE '!' AND m.name NOT LIKE '!_standin!_%' ESCAPE '!'";

    readonly SqliteConnection c;
    readonly Dictionary<string, long> ids = new(StringComparer.OrdinalIgnoreCase);

    public SqlEngine(string file)
    {
        c = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = file, Pooling = false, DefaultTimeout = 30 }.ToString());
        c.Open();
        // getdate gives local time as a text string here, whereas SQL Server's GETDATE returns a
        // datetime value.
        c.CreateFunction("getdate", () => DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture), false);
        c.CreateFunction("object_id", (string n) => ObjectId(n), false);
        // The type argument is ignored, so an object of any kind with that name matches, whereas
        // SQL Server's OBJECT_ID gives NULL when the object is not of the given type.
        c.CreateFunction("object_id", (string n, string type) => ObjectId(n), false);
        c.CreateFunction("_standin_xtype", (string d) => XType(d), true);
        c.CreateFunction("_standin_length", (string d) => Length(d), true);
        Exec("PRAGMA journal_mode=WAL; CREATE TABLE IF NOT EXISTS _standin_procs(name TEXT PRIMARY KEY COLLATE NOCASE, params TEXT, body TEXT);" +
             "CREATE TEMP TABLE sysobjects(id INTEGER, name TEXT COLLATE NOCASE, xtype TEXT, type TEXT, uid INTEGER, parent_obj INTEGER);" +
             "CREATE TEMP TABLE syscolumns(id INTEGER, name TEXT COLLATE NOCASE, xtype INTEGER, xusertype INTEGER, length INTEGER, colid INTEGER, colorder INTEGER, isnullable INTEGER);" +
             "CREATE TEMP TABLE systypes(name TEXT COLLATE NOCASE, xtype INTEGER, xusertype INTEGER, length INTEGER)");
        foreach (var t in Types) Exec("INSERT INTO temp.systypes VALUES ($0, $1, $1, $2)", t.Key, t.Value.x, t.Value.x is 106 or 108 ? 17 : t.Value.len);
    }

    public void Dispose() => c.Dispose();

    /// <summary>Runs one batch, handing each result set / count to emit; throws on the first error.</summary>
    public void Execute(string sql, Dictionary<string, object> p, Action<Result> emit)
    {
        Match m;
        if ((m = CreateProc.Match(sql)).Success)
        {
            string name = m.Groups[2].Value;
            // ALTER does not need the procedure to exist here, because the insert below adds or
            // replaces it, whereas SQL Server's ALTER PROCEDURE fails on a procedure that does not
            // exist.
            if (m.Groups[1].Value.Equals("CREATE", StringComparison.OrdinalIgnoreCase) && Exec("SELECT 1 FROM _standin_procs WHERE name = $0", name) != null)
                throw new Exception($"There is already an object named '{name}' in the database.");
            var names = Regex.Matches(m.Groups[3].Value, @"@(\w+)").Select(x => x.Groups[1].Value);
            // Only parameter names are kept, so declared types and default values are dropped.
            Exec("INSERT OR REPLACE INTO _standin_procs VALUES ($0, $1, $2)", name, string.Join(",", names), m.Groups[4].Value);
        }
        else if ((m = DropProc.Match(sql)).Success)
        {
            if (Exec("DELETE FROM _standin_procs WHERE name = $0 RETURNING 1", m.Groups[2].Value) == null && !m.Groups[1].Success)
                throw new Exception($"Cannot drop the procedure '{m.Groups[2].Value}', because it does not exist or you do not have permission.");
        }
        else if ((m = ExecProc.Match(sql)).Success)
        {
            var args = new List<(string, object)>();
            foreach (var part in SplitArgs(m.Groups[2].Value))
            {
                // An OUT or OUTPUT marker is stripped and the value is only read, so the caller's
                // variable never receives a value back, unlike SQL Server's output parameters.
                var a = Regex.Match(part, @"^\s*(?:@(\w+)\s*=\s*)?(.*?)(?:\s+OUT(?:PUT)?)?\s*$", RO);
                var expr = a.Groups[2].Value;
                var v = Regex.Match(expr, @"^@(\w+)$");
                object val = v.Success && p != null && p.TryGetValue(v.Groups[1].Value, out var pv) ? pv : Scalar(Rewrite("SELECT " + expr), p);
                args.Add((a.Groups[1].Success ? a.Groups[1].Value : null, val));
            }
            CallProc(m.Groups[1].Value, args, emit);
        }
        else Run(Rewrite(sql), p, emit);
    }

    /// <summary>Runs a stored procedure's body with its parameters bound by name (or position when unnamed).</summary>
    public void CallProc(string name, List<(string name, object val)> args, Action<Result> emit)
    {
        name = Bare(name);
        string[] decl; string body;
        using (var q = Cmd("SELECT params, body FROM _standin_procs WHERE name = $0", name))
        using (var r = q.ExecuteReader())
        {
            if (!r.Read()) throw new Exception($"Could not find stored procedure '{name}'.");
            decl = r.GetString(0).Split(',', StringSplitOptions.RemoveEmptyEntries); body = r.GetString(1);
        }
        // A parameter that is not supplied is NULL even when it declares a default, whereas SQL
        // Server uses the declared default or raises an error when there is none.
        var bound = decl.ToDictionary(d => d, d => (object)DBNull.Value, StringComparer.OrdinalIgnoreCase);
        for (int i = 0; i < args.Count; i++)
        {
            string n = args[i].name?.TrimStart('@') ?? (i < decl.Length ? decl[i] : throw new Exception($"Procedure or function {name} has too many arguments specified."));
            if (!bound.ContainsKey(n)) throw new Exception($"@{n} is not a parameter for procedure {name}.");
            bound[n] = args[i].val;
        }
        var be = BeginEnd.Match(body);
        Run(Rewrite(be.Success ? be.Groups[1].Value : body), bound, emit);
    }

    /// <summary>RESETCONNECTION: roll back a transaction left open by the previous user of a pooled connection.</summary>
    public void Reset() { if (SQLitePCL.raw.sqlite3_get_autocommit(c.Handle) == 0) Exec("ROLLBACK"); }

    public static string Rewrite(string sql) => Rw.Replace(sql, m =>
        m.Value[0] == '\'' || m.Value.StartsWith("--") || m.Value.StartsWith("/*") ? m.Value
        : m.Groups["tran"].Success ? m.Groups["tran"].Value + " TRANSACTION"
        : m.Groups["isnull"].Success ? "IFNULL("
        : m.Groups["ident"].Success ? "last_insert_rowid()"
        : m.Groups["max"].Success ? "(-1)" : "");   // nvarchar(max) -> nvarchar(-1): SQLite takes only numbers there

    void Run(string sql, Dictionary<string, object> p, Action<Result> emit)
    {
        if (string.IsNullOrWhiteSpace(sql)) return;
        if (Catalog.IsMatch(sql)) RefreshCatalog();
        using var cmd = c.CreateCommand();
        cmd.CommandText = sql;
        foreach (Match m in Regex.Matches(sql, @"@(\w+)"))   // bind by name, matching T-SQL's case-insensitive names
            if (p != null && p.TryGetValue(m.Groups[1].Value, out var v) && !cmd.Parameters.Contains(m.Value))
                cmd.Parameters.AddWithValue(m.Value, v ?? DBNull.Value);
        bool counted = false;
        long before = Changes();
        using var r = cmd.ExecuteReader();
        while (true)
        {
            long now = Changes();   // rows changed by the statements run since the last result set
            // Rows changed by several statements between two result sets come out as one summed
            // count, whereas SQL Server reports a count for each statement.
            if (now > before) { emit(new Result { Count = now - before }); counted = true; }
            before = now;
            if (r.FieldCount > 0) emit(Read(r));
            if (!r.NextResult()) break;
        }
        if (Changes() > before) emit(new Result { Count = Changes() - before });
        else if (!counted && Dml.IsMatch(sql)) emit(new Result { Count = 0 });
    }

    Result Read(SqliteDataReader r)
    {
        int n = r.FieldCount;
        var res = new Result { Names = new string[n], Decl = new string[n], Rows = new() };
        DataTable schema = null;
        try { schema = r.GetSchemaTable(); } catch (Exception) { }
        var tables = new Dictionary<string, Dictionary<string, string>>();
        for (int i = 0; i < n; i++)
        {
            res.Names[i] = r.GetName(i);
            res.Decl[i] = "";
            if (schema == null) { res.Decl[i] = r.GetDataTypeName(i); continue; }
            var row = schema.Rows[i];
            if (row["BaseTableName"] is string t && t != "" && row["BaseColumnName"] is string col)
            {   // full declared type, e.g. "decimal(18,2)" (GetDataTypeName drops the size)
                string key = row["BaseCatalogName"] + "." + t;
                if (!tables.TryGetValue(key, out var cols))
                {
                    tables[key] = cols = new(StringComparer.OrdinalIgnoreCase);
                    using var q = Cmd("SELECT name, type FROM pragma_table_info($0, $1)", t, row["BaseCatalogName"] as string ?? "main");
                    using var qr = q.ExecuteReader();
                    while (qr.Read()) cols[qr.GetString(0)] = qr.GetString(1);
                }
                res.Decl[i] = cols.GetValueOrDefault(col, "");
            }
        }
        while (r.Read()) { var row = new object[n]; r.GetValues(row); res.Rows.Add(row); }
        return res;
    }

    void RefreshCatalog()
    {
        Exec("DELETE FROM temp.sysobjects; DELETE FROM temp.syscolumns;" +
             "INSERT INTO temp.sysobjects SELECT m.rowid, m.name, iif(m.type = 'table', 'U', 'V'), iif(m.type = 'table', 'U', 'V'), 1, 0" +
             $" FROM main.sqlite_master m WHERE {UserObjects};" +
             "INSERT INTO temp.sysobjects SELECT 1000000 + rowid, name, 'P', 'P', 1, 0 FROM main._standin_procs;" +
             "INSERT INTO temp.syscolumns SELECT m.rowid, p.name, _standin_xtype(p.type), _standin_xtype(p.type), _standin_length(p.type), p.cid + 1, p.cid + 1, p.\"notnull\" = 0" +
             $" FROM main.sqlite_master m JOIN pragma_table_info(m.name, 'main') p WHERE {UserObjects}");
        ids.Clear();
        using var q = Cmd("SELECT name, id FROM temp.sysobjects");
        using var r = q.ExecuteReader();
        while (r.Read()) ids[r.GetString(0)] = r.GetInt64(1);
    }

    long? ObjectId(string n) => n != null && ids.TryGetValue(Bare(n), out var id) ? id : null;

    static long? XType(string decl)
    {
        var m = TypeRx.Match(decl ?? "");
        return Types.TryGetValue(m.Groups[1].Value, out var t) ? t.x : m.Groups[1].Value.Equals("integer", StringComparison.OrdinalIgnoreCase) ? 56 : null;
    }

    static long? Length(string decl)
    {
        var m = TypeRx.Match(decl ?? "");
        if (!Types.TryGetValue(m.Groups[1].Value, out var t)) return XType(decl) == 56 ? 4 : null;
        string a = m.Groups[2].Value;
        if (t.x is 106 or 108) { int prec = a == "" ? 18 : int.Parse(a); return prec <= 9 ? 5 : prec <= 19 ? 9 : prec <= 28 ? 13 : 17; }
        if (t.x is 175 or 167 or 239 or 231 or 173 or 165)
            return a is "-1" or "max" or "MAX" ? -1 : (a == "" ? 1 : int.Parse(a)) * t.len;
        return t.len;
    }

    static string Bare(string n)
    {
        n = n.Replace("[", "").Replace("]", "").Replace("\"", "").Trim();
        return n[(n.LastIndexOf('.') + 1)..];
    }

    static IEnumerable<string> SplitArgs(string s)   // top-level commas, outside quotes and parentheses
    {
        int depth = 0, start = 0; bool q = false;
        for (int i = 0; i < s.Length; i++)
        {
            char ch = s[i];
            if (ch == '\'') q = !q;
            else if (q) continue;
            else if (ch == '(') depth++;
            else if (ch == ')') depth--;
            else if (ch == ',' && depth == 0) { yield return s[start..i]; start = i + 1; }
        }
        if (s[start..].Trim() != "") yield return s[start..];
    }

    object Scalar(string sql, Dictionary<string, object> p)
    {
        object v = DBNull.Value;
        Run(sql, p, r => { if (r.Rows?.Count > 0) v = r.Rows[0][0]; });
        return v;
    }

    long Changes() => SQLitePCL.raw.sqlite3_total_changes(c.Handle);

    SqliteCommand Cmd(string sql, params object[] args)
    {
        var cmd = c.CreateCommand();
        cmd.CommandText = sql;
        for (int i = 0; i < args.Length; i++) cmd.Parameters.AddWithValue("$" + i, args[i] ?? DBNull.Value);
        return cmd;
    }

    object Exec(string sql, params object[] args)   // runs every statement; gives the first value, if any
    {
        using var cmd = Cmd(sql, args);
        using var r = cmd.ExecuteReader();
        object v = null;
        do if (v == null && r.FieldCount > 0 && r.Read()) v = r.GetValue(0); while (r.NextResult());
        return v;
    }
}
