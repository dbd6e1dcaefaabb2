// Stand-in for System.Management's query classes (WMI off Windows): the query text, and the small
// part of WQL the code writes: "SELECT * FROM <class> [WITHIN n] [WHERE a = 'x' AND b LIKE '%y%'
// AND TargetInstance ISA 'z']". Keywords and names are matched case-insensitively.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace System.Management
{
    public class EventQuery
    {
        internal readonly string QueryText;

        internal EventQuery(string query)
        {
            QueryText = query;
        }
    }

    public class WqlEventQuery : EventQuery
    {
        public WqlEventQuery(string queryOrEventClassName)
            : base(queryOrEventClassName)
        {
        }
    }

    /// <summary>One "name op 'value'" test of a WHERE clause, the value unescaped.</summary>
    internal class WqlCondition
    {
        public string Name;
        public string Op;
        public string Value;

        public bool Matches(string actual)
        {
            if (actual == null)
                return false;
            if (Op == "LIKE")
            {
                string pattern = "^" + Regex.Escape(Value).Replace("%", ".*").Replace("_", ".") + "$";
                return Regex.IsMatch(actual, pattern, RegexOptions.IgnoreCase | RegexOptions.Singleline);
            }
            return string.Equals(actual, Value, StringComparison.OrdinalIgnoreCase);
        }
    }

    internal static class Wql
    {
        static readonly Regex FromClass = new Regex(@"\bFROM\s+(\w+)", RegexOptions.IgnoreCase);
        // A string literal escapes with a backslash: '\\' is one backslash, '\'' a quote.
        static readonly Regex Condition = new Regex(@"([\w.]+)\s*(=|\bLIKE\b|\bISA\b)\s*'((?:\\.|[^'\\])*)'", RegexOptions.IgnoreCase);

        public static string ClassName(string query)
        {
            Match m = FromClass.Match(query);
            return m.Success ? m.Groups[1].Value : "";
        }

        /// <summary>The conditions of the WHERE clause; the code joins them with AND only.</summary>
        public static List<WqlCondition> Conditions(string query)
        {
            var conditions = new List<WqlCondition>();
            int where = query.IndexOf(" WHERE ", StringComparison.OrdinalIgnoreCase);
            if (where < 0)
                return conditions;
            foreach (Match m in Condition.Matches(query.Substring(where)))
                conditions.Add(new WqlCondition
                {
                    Name = m.Groups[1].Value,
                    Op = m.Groups[2].Value.ToUpperInvariant(),
                    Value = Regex.Replace(m.Groups[3].Value, @"\\(.)", "$1")
                });
            return conditions;
        }

        public static string Value(List<WqlCondition> conditions, string name)
        {
            foreach (WqlCondition c in conditions)
                if (string.Equals(c.Name, name, StringComparison.OrdinalIgnoreCase))
                    return c.Value;
            return null;
        }
    }
}
