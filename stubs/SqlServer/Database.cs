/*
 * Keeps one in-memory SQLite connection that every caller shares under one lock. Scripts are split
 * at GO lines, and each CREATE PROCEDURE batch is stored as rewritten SQLite text together with
 * its parameter names and types. An exec call then binds its arguments by position to that stored
 * text and runs it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn
{
    /// <summary>One result set: column names, their SQL type names and the rows.</summary>
    sealed class Result
    {
        public string[] Names;
        public string[] Types;
        public List<object[]> Rows = new List<object[]>();
    }

    /// <summary>The in-memory SQLite database and the procedures that the scripts created.</summary>
    sealed class Database : IDisposable
    {
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        readonly SqliteConnection _Connection = new SqliteConnection("Data Source=:memory:");
        readonly Dictionary<string, (string[] Names, string[] Types, string Body)> _Procedures =
            new Dictionary<string, (string[], string[], string)>(StringComparer.OrdinalIgnoreCase);
        readonly object _Lock = new object();

        public Database()
        {
            _Connection.Open();
            Execute("PRAGMA foreign_keys = ON;", null);
        }

        /// <summary>Runs a script: its GO batches create tables and procedures or run as plain SQL.</summary>
        public List<Result> RunScript(string script)
        {
            List<Result> results = new List<Result>();
            foreach (string batch in Regex.Split(script, @"^[ \t]*GO[ \t]*\r?$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
            {
                string text = Regex.Replace(batch, @"\A(\s*--[^\n]*\n?)*", "").Trim();
                if (text.Length == 0) continue;
                Match proc = Regex.Match(text, @"\ACREATE\s+PROC(?:EDURE)?\s+([^\s(]+)(.*?)\s+AS\s+(.*)\z",
                    RegexOptions.IgnoreCase | RegexOptions.Singleline);
                if (proc.Success)
                {
                    MatchCollection ps = Regex.Matches(proc.Groups[2].Value, @"(@\w+)\s+(\w+)");
                    lock (_Lock)
                    {
                        _Procedures[proc.Groups[1].Value.Replace("[", "").Replace("]", "").Replace("dbo.", "")] =
                            (ps.Select(p => p.Groups[1].Value).ToArray(), ps.Select(p => p.Groups[2].Value.ToLowerInvariant()).ToArray(),
                             Rewrite(proc.Groups[3].Value));
                    }
                }
                else if (Regex.IsMatch(text, @"\AEXEC(UTE)?\s", RegexOptions.IgnoreCase))
                {
                    results.AddRange(Exec(text, null));
                }
                else
                {
                    results.AddRange(Execute(Rewrite(text), null));
                }
            }
            return results;
        }

        /// <summary>Runs `exec Name arg, ...`: each argument is @pN (taken from values) or a literal.</summary>
        public List<Result> Exec(string text, Dictionary<string, object> values)
        {
            Match m = Regex.Match(text, @"\A\s*EXEC(?:UTE)?\s+(\S+)\s*(.*?)[\s;]*\z", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            string name = m.Groups[1].Value.Replace("[", "").Replace("]", "").Replace("dbo.", "");
            List<object> args = new List<object>();
            foreach (Match a in Regex.Matches(m.Groups[2].Value, @"N?'(?:[^']|'')*'|[^,\s]+"))
            {
                string v = a.Value;
                if (v.StartsWith("@")) args.Add(values[v]);
                else if (v.EndsWith("'")) args.Add(v.Substring(v.IndexOf('\'') + 1, v.Length - v.IndexOf('\'') - 2).Replace("''", "'"));
                else if (v.Equals("NULL", StringComparison.OrdinalIgnoreCase)) args.Add(DBNull.Value);
                else args.Add(decimal.Parse(v, NumberStyles.Float, Inv));
            }
            (string[] Names, string[] Types, string Body) proc;
            lock (_Lock)
            {
                if (!_Procedures.TryGetValue(name, out proc))
                    throw new InvalidOperationException("Could not find stored procedure '" + name + "'.");
            }
            // Arguments are only positional and must match the declared count, unlike SQL Server,
            // which also takes named arguments, parameter defaults and OUTPUT parameters.
            if (args.Count != proc.Names.Length)
                throw new InvalidOperationException("Procedure " + name + " expects " + proc.Names.Length + " parameters, " + args.Count + " given.");
            List<SqliteParameter> parameters = new List<SqliteParameter>();
            for (int i = 0; i < args.Count; i++)
            {
                parameters.Add(new SqliteParameter(proc.Names[i], Convert(args[i], proc.Types[i])));
            }
            return Execute(proc.Body, parameters);
        }

        /// <summary>Turns a value into what SQL Server would make of it for the declared type.</summary>
        static object Convert(object v, string type)
        {
            if (v == null || v is DBNull) return DBNull.Value;
            // As on SQL Server, an empty text given for a number is 0.
            if (v is string t && t.Trim().Length == 0 && type != "datetime" && !type.Contains("char") && !type.Contains("text")) v = 0m;
            switch (type)
            {
                case "bit":
                    return System.Convert.ToDecimal(v, Inv) != 0 ? 1L : 0L;
                case "tinyint": case "smallint": case "int": case "bigint":
                    return (long)Math.Truncate(System.Convert.ToDecimal(v, Inv));
                // decimal, numeric and money values become double here, so their exact scale is
                // lost, unlike SQL Server, which keeps them exact.
                case "float": case "real": case "decimal": case "numeric": case "money":
                    return System.Convert.ToDouble(v, Inv);
                case "datetime": case "datetime2": case "smalldatetime": case "date":
                    DateTime d = v as DateTime? ?? DateTime.ParseExact(v.ToString().Trim(),
                        new[] { "yyyyMMdd HH:mm:ss", "yyyyMMdd HH:mm", "yyyyMMdd", "yyyy-MM-dd HH:mm:ss", "yyyy-MM-dd HH:mm", "yyyy-MM-dd" }, Inv, DateTimeStyles.None);
                    return d.ToString("yyyy-MM-dd HH:mm:ss", Inv);
                case "char": case "varchar": case "nchar": case "nvarchar": case "text": case "ntext":
                    return System.Convert.ToString(v, Inv);
            }
            return v;
        }

        /// <summary>The T-SQL that SQLite does not take, rewritten: IDENTITY, SCOPE_IDENTITY, GETDATE and TOP;
        /// a table's character columns compare without case, as under SQL Server's default collation.</summary>
        static string Rewrite(string sql)
        {
            sql = Regex.Replace(sql, @"\bbigint\s+IDENTITY\s*\(\s*1\s*,\s*1\s*\)\s+PRIMARY\s+KEY\b", "INTEGER PRIMARY KEY AUTOINCREMENT", RegexOptions.IgnoreCase);
            if (Regex.IsMatch(sql, @"\A\s*CREATE\s+TABLE\b", RegexOptions.IgnoreCase))
                sql = Regex.Replace(sql, @"([(,]\s*\w+\s+(?:n?(?:var)?char|n?text)\b(?:\s*\([^)]*\))?)", "$1 COLLATE NOCASE", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\bSCOPE_IDENTITY\s*\(\s*\)", "last_insert_rowid()", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\bGETDATE\s*\(\s*\)", "datetime('now','localtime')", RegexOptions.IgnoreCase);
            Match top;
            while ((top = Regex.Match(sql, @"\bSELECT\s+(TOP\s*\()", RegexOptions.IgnoreCase)).Success)
            {
                int start = top.Groups[1].Index, open = start + top.Groups[1].Length - 1;
                int close = Closing(sql, open + 1);
                string expr = sql.Substring(open + 1, close - open - 1);
                sql = sql.Remove(start, close + 1 - start);
                int end = Closing(sql, start);
                sql = sql.Insert(end, " LIMIT " + expr + " ");
            }
            return sql;
        }

        /// <summary>Where the text from i on leaves its parenthesis, or its statement's `;` or end.</summary>
        static int Closing(string sql, int i)
        {
            for (int depth = 0; i < sql.Length; i++)
            {
                char c = sql[i];
                if (c == '\'' || c == '-' && i + 1 < sql.Length && sql[i + 1] == '-')
                {
                    i = sql.IndexOf(c == '\'' ? "'" : "\n", i + 1, StringComparison.Ordinal);
                    if (i < 0) break;
                }
                else if (c == '(') depth++;
                else if (c == ')' && depth-- == 0) return i;
                else if (c == ';' && depth == 0) return i;
            }
            return sql.Length;
        }

        /// <summary>Runs SQL (one or more statements) and gives back every result set it makes.</summary>
        List<Result> Execute(string sql, List<SqliteParameter> parameters)
        {
            lock (_Lock)
            {
                List<Result> results = new List<Result>();
                using SqliteCommand command = _Connection.CreateCommand();
                command.CommandText = sql;
                if (parameters != null) command.Parameters.AddRange(parameters);
                using SqliteDataReader reader = command.ExecuteReader();
                do
                {
                    // A statement that returns no columns gives no result set, so an INSERT,
                    // UPDATE or DELETE reports no affected-row count here, unlike SQL Server.
                    if (reader.FieldCount == 0) continue;
                    Result r = new Result { Names = new string[reader.FieldCount], Types = new string[reader.FieldCount] };
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        r.Names[i] = reader.GetName(i);
                        r.Types[i] = reader.GetDataTypeName(i).Split('(')[0].Trim().ToLowerInvariant();
                    }
                    while (reader.Read())
                    {
                        object[] row = new object[reader.FieldCount];
                        reader.GetValues(row);
                        r.Rows.Add(row);
                    }
                    results.Add(r);
                } while (reader.NextResult());
                return results;
            }
        }

        /// <summary>
        /// These act on the single shared connection, so one transaction covers every client at
        /// once and a second BEGIN fails, unlike SQL Server, where each session has its own
        /// transaction.
        /// </summary>
        public void Begin() => Execute("BEGIN;", null);
        public void Commit() => Execute("COMMIT;", null);
        public void Rollback() => Execute("ROLLBACK;", null);

        public void Dispose()
        {
            lock (_Lock) _Connection.Dispose();
        }
    }
}
