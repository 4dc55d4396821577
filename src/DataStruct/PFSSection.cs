using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace EvnoMex.DataStruct
{
    /// <summary>
    /// One "Key = v1, v2, ..." line of a PFS file. A value is a double, a string (quotes or pipes
    /// taken off) or a bool.
    /// </summary>
    internal class PFSKeyword
    {
        public string Name;
        public object[] Values;

        /// <summary>Value i converted to T; default(T) when the line is shorter.</summary>
        public T Get<T>(int i)
        {
            if (i >= Values.Length)
                return default(T);
            return (T)Convert.ChangeType(Values[i], typeof(T), CultureInfo.InvariantCulture);
        }

        /// <summary>The numbers of the line by position; a string leaves 0 in its place.</summary>
        public double[] D()
        {
            return Values.Select(v => v is double ? (double)v : 0).ToArray();
        }

        /// <summary>The strings of the line by position; a number leaves null in its place.</summary>
        public string[] S()
        {
            return Values.Select(v => v as string).ToArray();
        }
    }

    /// <summary>
    /// A section of a PFS file, "[Name]" to "EndSect", with its keywords and subsections in file
    /// order. What a section lacks reads as 0, null or an empty list.
    /// </summary>
    internal class PFSSection
    {
        public string Name;
        public List<PFSSection> Sections = new List<PFSSection>();
        public List<PFSKeyword> Keywords = new List<PFSKeyword>();

        /// <summary>Reads a PFS file into a nameless root section.</summary>
        public static PFSSection Read(string path)
        {
            PFSSection root = new PFSSection();
            Stack<PFSSection> open = new Stack<PFSSection>();
            open.Push(root);
            foreach (string raw in File.ReadAllLines(path))
            {
                string line = raw.Trim();
                if (line.StartsWith("[") && line.Contains("]"))
                {
                    PFSSection s = new PFSSection { Name = line.Substring(1, line.IndexOf(']') - 1).Trim() };
                    open.Peek().Sections.Add(s);
                    open.Push(s);
                }
                else if (line.StartsWith("EndSect", StringComparison.OrdinalIgnoreCase))
                {
                    if (open.Count > 1)
                        open.Pop();
                }
                else if (!line.StartsWith("//") && line.Contains("="))
                {
                    int eq = line.IndexOf('=');
                    open.Peek().Keywords.Add(new PFSKeyword { Name = line.Substring(0, eq).Trim(), Values = ParseValues(line.Substring(eq + 1)) });
                }
            }
            return root;
        }

        /// <summary>Splits a value list at the commas outside quotes and pipes, up to a "//" comment.</summary>
        private static object[] ParseValues(string text)
        {
            List<object> values = new List<object>();
            int start = 0;
            char quote = '\0';
            for (int i = 0; i <= text.Length; i++)
            {
                bool end = i == text.Length || (quote == '\0' && text[i] == '/' && i + 1 < text.Length && text[i + 1] == '/');
                char c = end ? '\0' : text[i];
                if (quote != '\0' && !end)
                {
                    if (c == quote)
                        quote = '\0';
                }
                else if (c == '\'' || c == '|')
                    quote = c;
                else if (c == ',' || end)
                {
                    string token = text.Substring(start, i - start).Trim();
                    if (c == ',' || token.Length > 0 || values.Count > 0)
                        values.Add(ParseValue(token));
                    if (end)
                        break;
                    start = i + 1;
                }
            }
            return values.ToArray();
        }

        private static object ParseValue(string token)
        {
            double d;
            if (token.Length >= 2 && (token[0] == '\'' || token[0] == '|') && token[token.Length - 1] == token[0])
                return token.Substring(1, token.Length - 2);
            if (token.Equals("true", StringComparison.OrdinalIgnoreCase) || token.Equals("false", StringComparison.OrdinalIgnoreCase))
                return token.Equals("true", StringComparison.OrdinalIgnoreCase);
            if (double.TryParse(token, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
                return d;
            return token;
        }

        /// <summary>The first subsection of that name; an empty section when there is none.</summary>
        public PFSSection Section(string name)
        {
            return Sections.Find(s => s.Name.Equals(name, StringComparison.OrdinalIgnoreCase)) ?? new PFSSection { Name = "" };
        }

        public PFSSection[] All(string name)
        {
            return Sections.Where(s => s.Name.Equals(name, StringComparison.OrdinalIgnoreCase)).ToArray();
        }

        /// <summary>Every line with that keyword, in file order.</summary>
        public PFSKeyword[] Lines(string key)
        {
            return Keywords.Where(k => k.Name.Equals(key, StringComparison.OrdinalIgnoreCase)).ToArray();
        }

        /// <summary>Value i of the first line with that keyword; default(T) when there is none.</summary>
        public T Get<T>(string key, int i = 0)
        {
            PFSKeyword k = Lines(key).FirstOrDefault();
            return k == null ? default(T) : k.Get<T>(i);
        }

        /// <summary>The numbers of the first line with that keyword; null when there is none.</summary>
        public double[] D(string key)
        {
            PFSKeyword k = Lines(key).FirstOrDefault();
            return k == null ? null : k.D();
        }

        public string[] S(string key)
        {
            PFSKeyword k = Lines(key).FirstOrDefault();
            return k == null ? null : k.S();
        }

        /// <summary>The numbers of every line with that keyword, one row a line.</summary>
        public double[][] DRows(string key)
        {
            return Lines(key).Select(k => k.D()).ToArray();
        }

        public string[][] SRows(string key)
        {
            return Lines(key).Select(k => k.S()).ToArray();
        }

        /// <summary>
        /// Sets each public field of target that is named prefix + keyword (case ignored) from that
        /// keyword: the whole line for a double[] field, its first value for any other.
        /// </summary>
        public void Fill(object target, string prefix)
        {
            foreach (PFSKeyword k in Keywords)
            {
                FieldInfo f = target.GetType().GetField(prefix + k.Name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                if (f != null && k.Values.Length > 0)
                    f.SetValue(target, f.FieldType == typeof(double[]) ? k.D() : Convert.ChangeType(k.Values[0], f.FieldType, CultureInfo.InvariantCulture));
            }
        }

        /// <summary>Value c of every line with that keyword, e.g. one column of "Data" rows.</summary>
        public T[] Column<T>(string key, int c)
        {
            return Lines(key).Select(k => k.Get<T>(c)).ToArray();
        }
    }
}
