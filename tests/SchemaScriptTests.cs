/*
 * Checks the database creation script against the code that calls it, by parsing the script with
 * ScriptDom and gathering each procedure's and function's declared parameters. Calls come from two
 * places: Db methods that carry a FunctionAttribute, and a text scan of TaggerLogic's source for
 * string-literal procedure names passed to the raw helpers. Both feed the static Called map, which
 * the second test compares with the declared parameters. The first test instead matches each Db
 * result class's Column names against the first row-returning SELECT of its procedure.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq.Mapping;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Microsoft.SqlServer.TransactSql.ScriptDom;
using Xunit;

// The database's creation script (ResourcesNotToLocalize.createDbPart2) against what the code calls:
// the procedures that Db maps and those that TaggerLogic calls by name through its raw helpers.
public class SchemaScriptTests
{
    /// <summary>
    /// Keys each procedure or function by its bare name, without the schema and ignoring case, so
    /// it can be looked up by the names in Called.
    /// </summary>
    private sealed class Procedures : TSqlFragmentVisitor
    {
        public readonly Dictionary<string, HashSet<string>> Found = new Dictionary<string, HashSet<string>>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// A second declaration with the same name replaces the first one's parameter set.
        /// </summary>
        private void Add(SchemaObjectName name, IEnumerable<ProcedureParameter> ps) =>
            Found[name.BaseIdentifier.Value] = new HashSet<string>(ps.Select(p => p.VariableName.Value), StringComparer.OrdinalIgnoreCase);
        public override void Visit(ProcedureStatementBody node) => Add(node.ProcedureReference.Name, node.Parameters);
        public override void Visit(FunctionStatementBody node) => Add(node.Name, node.Parameters);
    }

    // Procedure name -> the parameters that some caller binds.
    private static readonly Dictionary<string, HashSet<string>> Called = new Dictionary<string, HashSet<string>>(StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// Merges parameters per procedure, so a procedure must declare every parameter that any of its
    /// callers binds. The map is static, so it keeps growing for the whole test run.
    /// </summary>
    private static void Call(string proc, IEnumerable<string> pars)
    {
        if (!Called.TryGetValue(proc, out var set)) Called[proc] = set = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        set.UnionWith(pars);
    }

    // The raw helpers and the position of the procedure's name among their arguments.
    private static readonly Dictionary<string, int> Helpers = new Dictionary<string, int>
    {
        { "procOfUser", 1 }, { "procAsUser", 2 }, { "execStoredProcWithRetryDebugInfo", 3 }, { "executeStoredProcLowLevel", 2 }
    };

    // The top-level arguments of the call whose "(" is at i, and where it ends.
    private static List<string> Args(string t, int i, out int end)
    {
        // Assumes t[i] is the opening "(". For "(a,g(b,c))" this gives "a" and "g(b,c)", because
        // the inner comma is at depth 2. "()" gives one empty argument.
        var args = new List<string>();
        int depth = 0, start = i + 1;
        for (int j = i; ; j++)
        {
            char c = t[j];
            if (c == '(' || c == '[' || c == '{') depth++;
            else if (c == ')' || c == ']' || c == '}') depth--;
            // A comma at depth 1 ends an argument. Depth reaching 0 ends the last one before
            // returning.
            if ((c == ',' && depth == 1) || depth == 0) { args.Add(t.Substring(start, j - start).Trim()); start = j + 1; }
            if (depth == 0) { end = j; return args; }
        }
    }

    // The raw calls of one source file: the name is a literal argument; the parameters are the "@x"
    // literals between the start of the calling member (or the call before) and the end of the call.
    private static void ReadRawCalls(string text)
    {
        string g = text, prev;
        // Blanks generic type arguments, innermost first until nothing changes. "Foo<int>("
        // becomes "Foo     (", so helper<T>( still matches the helper pattern. Keeping the length
        // means offsets in g still index text.
        do { prev = g; g = Regex.Replace(g, @"(\w)\s*<[\w\s,.?\[\]]*>", m => m.Groups[1].Value + new string(' ', m.Length - 1)); } while (g != prev);
        // Start offsets of lines opening with an access modifier and reaching "(" before ";" or
        // "=". These are taken as member boundaries.
        var members = Regex.Matches(g, @"^\s*(public|internal|private|protected)\b[^;=]*\(", RegexOptions.Multiline).Cast<Match>().Select(m => m.Index).ToList();
        // Members that make parameter names from a prefix they are given (prefix + "Name"): a call
        // f("@x", ...) binds "@x" + each Name, and not "@x".
        var prefixed = new Dictionary<string, List<string>>();
        foreach (Match d in Regex.Matches(g, @"\b(\w+)\(string (\w+)[,)]"))
        {
            // FirstOrDefault gives 0 when no member follows, so the body then runs to the end of
            // the text.
            int next = members.FirstOrDefault(x => x > d.Index);
            string body = g.Substring(d.Index, (next == 0 ? g.Length : next) - d.Index);
            // For addP(string pre, ...) whose body has pre + "Id", the suffix "Id" is recorded.
            var suffixes = Regex.Matches(body, @"\b" + d.Groups[2].Value + @"\s*\+\s*""(\w+)""").Cast<Match>().Select(s => s.Groups[1].Value).ToList();
            if (suffixes.Count > 0) prefixed[d.Groups[1].Value] = suffixes;
        }
        int lastEnd = 0;
        foreach (Match m in Regex.Matches(g, @"\b(" + string.Join("|", Helpers.Keys) + @")\s*\("))
        {
            var args = Args(g, m.Index + m.Length - 1, out int end);
            int k = Helpers[m.Groups[1].Value];
            // Skips calls whose name argument isn't a plain string literal, since such names can't
            // be checked.
            if (args.Count <= k || !Regex.IsMatch(args[k], "^\"\\w+\"$")) continue;
            // Starting after the previous call means "@x" literals between two calls in one member
            // count only for the earlier one.
            int from = Math.Max(lastEnd, members.LastOrDefault(x => x < m.Index));
            // The lookahead drops literals that are concatenated, as in "@tag" + i, since they are
            // only prefixes.
            var pars = Regex.Matches(text.Substring(from, end - from), "\"(@\\w+)\"(?!\\s*\\+)").Cast<Match>().Select(p => p.Groups[1].Value).ToList();
            foreach (Match c in Regex.Matches(text.Substring(from, end - from), @"\b(\w+)\(""(@\w*)"""))
                if (prefixed.TryGetValue(c.Groups[1].Value, out var suffixes))
                {
                    pars.Remove(c.Groups[2].Value);
                    pars.AddRange(suffixes.Select(s => c.Groups[2].Value + s));
                }
            // procOfUser and procAsUser calls are counted as also binding the three credential
            // parameters.
            if (m.Groups[1].Value.StartsWith("proc")) pars.AddRange(new[] { "@uname", "@pwd", "@noAuth" });
            Call(args[k].Trim('"'), pars);
            lastEnd = end;
        }
    }

    private static TSqlFragment Parse()
    {
        string script = TaggerLibCSharp.ResourcesNotToLocalize.createDbPart2;
        Assert.False(string.IsNullOrWhiteSpace(script));
        // The true argument turns quoted identifiers on. Parse errors are reported with their line
        // numbers.
        TSqlFragment tree = new TSql160Parser(true).Parse(new StringReader(script), out IList<ParseError> errors);
        Assert.True(errors.Count == 0, string.Join("\n", errors.Select(e => e.Line + ": " + e.Message)));
        return tree;
    }

    // The column names of the first SELECT of a procedure that returns rows (null when it holds a *).
    private sealed class FirstResultSet : TSqlFragmentVisitor
    {
        /// <summary>
        /// Stays null when the SELECT has a *, which makes the caller skip the column check.
        /// </summary>
        public List<string> Columns;
        public bool Found;
        public override void Visit(SelectStatement node)
        {
            // For UNION and similar queries, the columns come from the leftmost query.
            QueryExpression q = node.QueryExpression;
            while (q is BinaryQueryExpression b) q = b.FirstQueryExpression;
            // SELECT ... INTO and variable-assigning selects return no rows, so they are passed
            // over. Found keeps the first qualifying SELECT.
            if (Found || node.Into != null || !(q is QuerySpecification s) || s.SelectElements.OfType<SelectSetVariable>().Any()) return;
            Found = true;
            // A column is named by its alias, or else by the last part of a column reference.
            // Other unaliased expressions give null.
            if (!s.SelectElements.OfType<SelectStarExpression>().Any())
                Columns = s.SelectElements.OfType<SelectScalarExpression>()
                    .Select(e => e.ColumnName?.Value ?? (e.Expression as ColumnReferenceExpression)?.MultiPartIdentifier.Identifiers.Last().Value).ToList();
        }
    }

    [Fact]
    public void Each_result_class_of_Db_finds_its_columns_in_the_first_result_set_of_its_procedure()
    {
        var first = new Dictionary<string, FirstResultSet>(StringComparer.OrdinalIgnoreCase);
        // The visitor walks the whole procedure body, so selects nested in IF or TRY blocks count
        // too.
        foreach (var p in ((TSqlScript)Parse()).Batches.SelectMany(b => b.Statements).OfType<ProcedureStatementBody>())
            p.Accept(first[p.ProcedureReference.Name.BaseIdentifier.Value] = new FirstResultSet());
        var faults = new List<string>();
        foreach (MethodInfo m in typeof(Db.tabblesEntities).GetMethods().Where(m => m.ReturnType.IsGenericType && m.GetCustomAttribute<FunctionAttribute>() != null))
        {
            string proc = m.GetCustomAttribute<FunctionAttribute>().Name.Split('.').Last();
            // A Column member with no Name counts under its own member name.
            var columns = m.ReturnType.GetGenericArguments()[0].GetMembers(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .Where(c => c.IsDefined(typeof(ColumnAttribute))).Select(c => c.GetCustomAttribute<ColumnAttribute>().Name ?? c.Name);
            // A procedure missing from the script is a fault. So is one with no row-returning
            // SELECT while its class expects columns.
            if (!first.TryGetValue(proc, out FirstResultSet rs) || (!rs.Found && columns.Any())) faults.Add(proc + ": no result set");
            else if (rs.Columns != null) faults.AddRange(columns.Where(c => !rs.Columns.Contains(c, StringComparer.OrdinalIgnoreCase)).Select(c => proc + ": no column " + c));
        }
        Assert.True(faults.Count == 0, string.Join("\n", faults));
    }

    [Fact]
    public void The_schema_script_parses_and_holds_every_procedure_the_code_calls_with_its_parameters()
    {
        TSqlFragment tree = Parse();
        var inScript = new Procedures();
        tree.Accept(inScript);

        foreach (MethodInfo m in typeof(Db.tabblesEntities).Assembly.GetTypes().SelectMany(t => t.GetMethods()))
        {
            var f = m.GetCustomAttribute<FunctionAttribute>();
            // Drops everything up to the first "." such as a schema. A name with no dot is kept
            // whole, since IndexOf gives -1.
            if (f != null) Call(f.Name.Substring(f.Name.IndexOf('.') + 1),
                m.GetParameters().Select(p => "@" + (p.GetCustomAttribute<ParameterAttribute>()?.Name ?? p.Name)));
        }
        // Walks up from the test output folder until a folder holding TaggerLogic is found.
        string repo = Path.GetDirectoryName(typeof(SchemaScriptTests).Assembly.Location);
        while (!Directory.Exists(Path.Combine(repo, "TaggerLogic"))) repo = Path.GetDirectoryName(repo);
        // Only the .cs files directly inside src are scanned, not subfolders.
        foreach (string f in Directory.GetFiles(Path.Combine(repo, "TaggerLogic", "src"), "*.cs")) ReadRawCalls(File.ReadAllText(f));

        var faults = new List<string>();
        // Sorting keeps the fault message in a stable order.
        foreach (var c in Called.OrderBy(c => c.Key))
        {
            // "missing" means the script doesn't declare the procedure. "lacks" lists caller
            // parameters it doesn't declare.
            if (!inScript.Found.TryGetValue(c.Key, out var declared)) faults.Add(c.Key + ": missing");
            else if (c.Value.Any(p => !declared.Contains(p))) faults.Add(c.Key + ": lacks " + string.Join(", ", c.Value.Where(p => !declared.Contains(p))));
        }
        Assert.True(faults.Count == 0, string.Join("\n", faults));
    }
}
