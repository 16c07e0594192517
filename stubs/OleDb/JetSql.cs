// Stand-in for System.Data.OleDb over SQLite through Mono.Data.Sqlite: Mono has no OLE DB and no
// Jet engine runs here. This file translates Jet SQL, in the forms this site writes, to SQLite:
// [name] and `name` quoting, "text" and #date# literals, True/False, & and text + joining,
// / as division of numbers, Date() and Now() with days taken off, DELETE *, table-qualified SET
// columns, BETWEEN with its bounds in either order, @@Identity, ? and @name parameters by
// position, and the Jet functions Format, IsNumeric, Left, CCur and two-argument IIf.
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    internal sealed class JetSql
    {
        enum Kind { Space, Word, Name, Text, Number, Parameter, Symbol }

        sealed class Token
        {
            public Kind Kind;
            public string Text;

            public Token(Kind kind, string text)
            {
                Kind = kind;
                Text = text;
            }

            public override string ToString()
            {
                return Kind == Kind.Name ? "\"" + Text.Replace("\"", "\"\"") + "\"" : Text;
            }
        }

        public string Sql;
        public int ParameterCount;
        // Result columns that are expressions, by name: Decimal for CCur, String where text is
        // involved. Others take the type of their first value.
        public Dictionary<string, Type> ColumnTypes = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase);

        List<Token> tokens;

        public static JetSql Translate(string jet)
        {
            JetSql sql = new JetSql();
            sql.tokens = Tokenize(jet);
            sql.Rewrite();
            sql.StripUpdateTable();
            sql.OrderBetween();
            sql.ReadSelectList();
            StringBuilder text = new StringBuilder();
            foreach (Token token in sql.tokens)
                text.Append(token);
            sql.Sql = text.ToString();
            return sql;
        }

        public static string DateText(DateTime date)
        {
            return date.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        }

        // Jet reads date literals the US way; text from this site may also be in the current culture.
        public static DateTime ParseDate(string text)
        {
            DateTime date;
            if (DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces, out date)
                || DateTime.TryParse(text, CultureInfo.CurrentCulture, DateTimeStyles.AllowWhiteSpaces, out date))
                return date;
            throw new OleDbException("Syntax error in date '" + text + "'.", null);
        }

        public static OleDbType ColumnType(string declared)
        {
            if (declared.StartsWith("VARCHAR") || declared == "TEXT")
                return OleDbType.WChar;
            switch (declared)
            {
                case "TINYINT": return OleDbType.UnsignedTinyInt;
                case "MONEY": return OleDbType.Currency;
                case "DOUBLE": return OleDbType.Double;
                case "REAL": return OleDbType.Single;
                case "BIT": return OleDbType.Boolean;
                case "DATETIME": return OleDbType.Date;
            }
            return OleDbType.Integer;
        }

        static readonly Regex TokenPattern = new Regex(@"\s+|'(?:[^']|'')*'|""(?:[^""]|"""")*""|\[[^\]]*\]|`[^`]*`|#[^#]*#"
            + @"|(?:\d+\.?\d*|\.\d+)(?:[eE][-+]?\d+)?|[\w@]+|<>|<=|>=|.", RegexOptions.Compiled);

        static List<Token> Tokenize(string jet)
        {
            List<Token> list = new List<Token>();
            foreach (Match match in TokenPattern.Matches(jet))
            {
                string text = match.Value;
                string inner = text.Length > 1 ? text.Substring(1, text.Length - 2) : "";
                char c = text[0];
                if (char.IsWhiteSpace(c))
                    list.Add(new Token(Kind.Space, text));
                else if (c == '\'')
                    list.Add(new Token(Kind.Text, text));
                else if (c == '"')
                    list.Add(new Token(Kind.Text, "'" + inner.Replace("\"\"", "\"").Replace("'", "''") + "'"));
                else if (c == '[' || c == '`')
                    list.Add(new Token(inner.StartsWith("@") ? Kind.Parameter : Kind.Name, inner));
                else if (c == '#')
                    list.Add(new Token(Kind.Text, "'" + DateText(ParseDate(inner)) + "'"));
                else if (char.IsDigit(c) || c == '.' && text.Length > 1)
                    list.Add(new Token(Kind.Number, text));
                else if (char.IsLetter(c) || c == '_')
                    list.Add(new Token(Kind.Word, text));
                else
                    list.Add(new Token(c == '@' || c == '?' ? Kind.Parameter : Kind.Symbol, text));
            }
            return list;
        }

        int Next(int i)
        {
            for (i++; i < tokens.Count; i++)
            {
                if (tokens[i].Kind != Kind.Space)
                    return i;
            }
            return tokens.Count;
        }

        int Previous(int i)
        {
            for (i--; i >= 0; i--)
            {
                if (tokens[i].Kind != Kind.Space)
                    return i;
            }
            return -1;
        }

        bool Is(int i, Kind kind, string text = null)
        {
            return i >= 0 && i < tokens.Count && tokens[i].Kind == kind
                && (text == null || string.Equals(tokens[i].Text, text, StringComparison.OrdinalIgnoreCase));
        }

        void Rewrite()
        {
            Dictionary<string, int> names = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
            for (int i = 0; i < tokens.Count; i++)
            {
                Token token = tokens[i];
                string upper = token.Text.ToUpperInvariant();
                if (token.Kind == Kind.Word)
                {
                    if ((upper == "TRUE" || upper == "FALSE") && !Is(Previous(i), Kind.Symbol, "."))
                        tokens[i] = new Token(Kind.Number, upper == "TRUE" ? "1" : "0");
                    else if ((upper == "DATE" || upper == "NOW") && Is(Next(i), Kind.Symbol, "(") && Is(Next(Next(i)), Kind.Symbol, ")"))
                        ReplaceDate(i, upper == "DATE" ? DateTime.Today : DateTime.Now);
                    else if (upper == "DELETE" && Is(Next(i), Kind.Symbol, "*"))
                        tokens.RemoveAt(Next(i));
                    else if (Is(Next(i), Kind.Symbol, "(") && (upper == "FORMAT" || upper == "ISNUMERIC" || upper == "LEFT" || upper == "CCUR"))
                        token.Text = "jet_" + upper.ToLowerInvariant();
                }
                else if (token.Kind == Kind.Symbol && token.Text == "&")
                {
                    // Jet's & joins Null as "", SQLite's || gives Null
                    token.Text = "||";
                    i += IfNull(OperandStart(Previous(i)), Previous(i));
                    IfNull(Next(i), OperandEnd(Next(i)));
                }
                else if (token.Kind == Kind.Symbol && token.Text == "+" && (Is(Previous(i), Kind.Text) || Is(Next(i), Kind.Text)))
                    token.Text = "||";
                else if (token.Kind == Kind.Symbol && token.Text == "/")
                    token.Text = "*1.0/";
                else if (token.Kind == Kind.Parameter && upper == "@@IDENTITY")
                    tokens[i] = new Token(Kind.Word, "last_insert_rowid()");
                else if (token.Kind == Kind.Parameter)
                {
                    // Every ? is a parameter of its own; a repeated @name is the same one.
                    int position;
                    if (token.Text == "?" || !names.TryGetValue(token.Text, out position))
                    {
                        position = ParameterCount++;
                        if (token.Text != "?")
                            names.Add(token.Text, position);
                    }
                    token.Text = "@p" + position;
                }
            }
        }

        // The operand of & that ends or starts at i: a [Table.]Column, a literal, a Function(...) or
        // a (group).
        int OperandStart(int i)
        {
            if (Is(i, Kind.Symbol, ")"))
            {
                i = Match(i, -1);
                if (i > 0 && tokens[i - 1].Kind == Kind.Word)
                    i--;
            }
            while (Is(Previous(i), Kind.Symbol, "."))
                i = Previous(Previous(i));
            return i;
        }

        int OperandEnd(int i)
        {
            while (Is(Next(i), Kind.Symbol, "."))
                i = Next(Next(i));
            if (Is(i, Kind.Word) && Is(i + 1, Kind.Symbol, "("))
                i++;
            if (Is(i, Kind.Symbol, "("))
                i = Match(i, 1);
            return i;
        }

        // The ( or ) that closes the one at i, looking forward (step 1) or back (step -1).
        int Match(int i, int step)
        {
            for (int depth = 0; ; i += step)
            {
                depth += tokens[i].Text == "(" ? step : tokens[i].Text == ")" ? -step : 0;
                if (depth == 0)
                    return i;
            }
        }

        // Wraps tokens start to end in ifnull(..., ''); gives the number of tokens put before end.
        int IfNull(int start, int end)
        {
            tokens.InsertRange(end + 1, new[] { new Token(Kind.Symbol, ","), new Token(Kind.Text, "''"), new Token(Kind.Symbol, ")") });
            tokens.InsertRange(start, new[] { new Token(Kind.Word, "ifnull"), new Token(Kind.Symbol, "(") });
            return 5;
        }

        // Date() or Now(), then "- n" or "- n * m" days, becomes one date literal.
        void ReplaceDate(int i, DateTime date)
        {
            int end = Next(Next(i));
            int minus = Next(end);
            if (Is(minus, Kind.Symbol, "-") && Is(Next(minus), Kind.Number))
            {
                end = Next(minus);
                double days = double.Parse(tokens[end].Text, CultureInfo.InvariantCulture);
                while (Is(Next(end), Kind.Symbol, "*") && Is(Next(Next(end)), Kind.Number))
                {
                    end = Next(Next(end));
                    days *= double.Parse(tokens[end].Text, CultureInfo.InvariantCulture);
                }
                date = date.AddDays(-days);
            }
            tokens.RemoveRange(i + 1, end - i);
            tokens[i] = new Token(Kind.Text, "'" + DateText(date) + "'");
        }

        // UPDATE T SET T.Col = ...: SQLite takes no table name before the columns it sets.
        void StripUpdateTable()
        {
            int update = Next(-1);
            if (!Is(update, Kind.Word, "UPDATE"))
                return;
            int table = Next(update);
            for (int i = table + 1; i + 1 < tokens.Count; i++)
            {
                if ((tokens[i].Kind == Kind.Word || tokens[i].Kind == Kind.Name) && tokens[i + 1].Text == "."
                    && string.Equals(tokens[i].Text, tokens[table].Text, StringComparison.OrdinalIgnoreCase))
                    tokens.RemoveRange(i, 2);
            }
        }

        // Jet takes BETWEEN's bounds in either order, SQLite lowest first.
        void OrderBetween()
        {
            for (int i = 0; i < tokens.Count; i++)
            {
                int low = Next(i);
                int and = Next(low);
                int high = Next(and);
                if (Is(i, Kind.Word, "BETWEEN") && Is(low, Kind.Text) && Is(and, Kind.Word, "AND") && Is(high, Kind.Text)
                    && string.CompareOrdinal(tokens[low].Text, tokens[high].Text) > 0)
                {
                    Token token = tokens[low];
                    tokens[low] = tokens[high];
                    tokens[high] = token;
                }
            }
        }

        // The select list of the first SELECT. Jet lets a column use the [alias] of an earlier
        // one, names an unnamed expression Expr1000 + its position, and names a column
        // Table.Column when two columns have the same name.
        void ReadSelectList()
        {
            int select = Next(-1);
            if (!Is(select, Kind.Word, "SELECT"))
                return;
            List<List<Token>> items = new List<List<Token>> { new List<Token>() };
            int depth = 0;
            int end;
            for (end = select + 1; end < tokens.Count && (depth > 0 || !Is(end, Kind.Word, "FROM")); end++)
            {
                depth += tokens[end].Text == "(" ? 1 : tokens[end].Text == ")" ? -1 : 0;
                if (depth == 0 && tokens[end].Text == ",")
                    items.Add(new List<Token>());
                else if (tokens[end].Kind != Kind.Space)
                    items[items.Count - 1].Add(tokens[end]);
            }
            bool star = items.Exists(item => item[item.Count - 1].Text == "*");
            string[] names = new string[items.Count];
            Dictionary<string, List<Token>> aliases = new Dictionary<string, List<Token>>(StringComparer.OrdinalIgnoreCase);
            for (int n = 0; n < items.Count; n++)
            {
                List<Token> item = items[n];
                if (item.Count > 2 && item[item.Count - 2].Text.Equals("AS", StringComparison.OrdinalIgnoreCase))
                {
                    names[n] = item[item.Count - 1].Text;
                    item.RemoveRange(item.Count - 2, 2);
                }
                for (int t = 0; t < item.Count; t++)
                {
                    List<Token> earlier;
                    if (item[t].Kind == Kind.Name && aliases.TryGetValue(item[t].Text, out earlier)
                        && (t == 0 || item[t - 1].Text != ".") && (t + 1 == item.Count || item[t + 1].Text != "."))
                    {
                        item.RemoveAt(t);
                        item.InsertRange(t, earlier);
                        t += earlier.Count - 1;
                    }
                }
                bool column = item.Count == 1 || item.Count == 3 && item[1].Text == ".";
                if (names[n] != null)
                {
                    aliases[names[n]] = new List<Token>(item);
                    aliases[names[n]].Insert(0, new Token(Kind.Symbol, "("));
                    aliases[names[n]].Add(new Token(Kind.Symbol, ")"));
                }
                else if (column)
                    names[n] = item[item.Count - 1].Text;
                else if (!star)
                    names[n] = "Expr" + (1000 + n);
                if (!column && names[n] != null && item.Exists(t => t.Text == "jet_ccur"))
                    ColumnTypes[names[n]] = typeof(decimal);
                else if (!column && names[n] != null && item.Exists(t => t.Kind == Kind.Text))
                    ColumnTypes[names[n]] = typeof(string);
            }

            List<Token> list = new List<Token>();
            for (int n = 0; n < items.Count; n++)
            {
                List<Token> item = items[n];
                string name = names[n];
                if (!star && item.Count == 3 && name == item[2].Text
                    && Array.FindAll(names, other => string.Equals(other, name, StringComparison.OrdinalIgnoreCase)).Length > 1)
                    name = item[0].Text + "." + name;
                for (int t = 0; t < item.Count; t++)
                {
                    string text = item[t].Text;
                    bool joined = t > 0 && (text == "." || text == "," || text == ")" || item[t - 1].Text == "."
                        || item[t - 1].Text == "(" || text == "(" && item[t - 1].Kind == Kind.Word);
                    list.Add(new Token(Kind.Space, joined ? "" : " "));
                    list.Add(item[t]);
                }
                if (name != null && name != item[item.Count - 1].Text)
                {
                    list.Add(new Token(Kind.Word, " AS "));
                    list.Add(new Token(Kind.Name, name));
                }
                list.Add(new Token(Kind.Symbol, n + 1 < items.Count ? "," : " "));
            }
            tokens.RemoveRange(select + 1, end - select - 1);
            tokens.InsertRange(select + 1, list);
        }

        public static void RegisterFunctions()
        {
            SqliteFunction.RegisterFunction(typeof(FormatFunction));
            SqliteFunction.RegisterFunction(typeof(IsNumericFunction));
            SqliteFunction.RegisterFunction(typeof(LeftFunction));
            SqliteFunction.RegisterFunction(typeof(CCurFunction));
            SqliteFunction.RegisterFunction(typeof(IIfFunction));
        }

        // Format(date, 'MM/DD/YYYY'): the date formats the site uses.
        [SqliteFunction(Name = "jet_format", Arguments = 2, FuncType = FunctionType.Scalar)]
        sealed class FormatFunction : SqliteFunction
        {
            public override object Invoke(object[] args)
            {
                if (args[0] is DBNull)
                    return DBNull.Value;
                string format = args[1].ToString().Replace("YYYY", "yyyy").Replace("DD", "dd");
                return ParseDate(args[0].ToString()).ToString(format, CultureInfo.InvariantCulture);
            }
        }

        [SqliteFunction(Name = "jet_isnumeric", Arguments = 1, FuncType = FunctionType.Scalar)]
        sealed class IsNumericFunction : SqliteFunction
        {
            public override object Invoke(object[] args)
            {
                double number;
                return args[0] is long || args[0] is double
                    || args[0] is string && double.TryParse((string)args[0], NumberStyles.Any, CultureInfo.CurrentCulture, out number) ? 1 : 0;
            }
        }

        [SqliteFunction(Name = "jet_left", Arguments = 2, FuncType = FunctionType.Scalar)]
        sealed class LeftFunction : SqliteFunction
        {
            public override object Invoke(object[] args)
            {
                if (args[0] is DBNull)
                    return DBNull.Value;
                string text = args[0].ToString();
                return text.Substring(0, Math.Min(text.Length, Convert.ToInt32(args[1])));
            }
        }

        [SqliteFunction(Name = "jet_ccur", Arguments = 1, FuncType = FunctionType.Scalar)]
        sealed class CCurFunction : SqliteFunction
        {
            public override object Invoke(object[] args)
            {
                return args[0] is DBNull ? args[0] : (double)Math.Round(Convert.ToDecimal(args[0], CultureInfo.InvariantCulture), 4);
            }
        }

        // SQLite's own iif takes three arguments; Jet's IIf gives Null when a false part is left out.
        [SqliteFunction(Name = "iif", Arguments = 2, FuncType = FunctionType.Scalar)]
        sealed class IIfFunction : SqliteFunction
        {
            public override object Invoke(object[] args)
            {
                return !(args[0] is DBNull) && Convert.ToDouble(args[0], CultureInfo.InvariantCulture) != 0 ? args[1] : DBNull.Value;
            }
        }
    }
}
