// Stand-in for the srcML converter src2srcml, which no package registry serves. It parses a Java
// file and writes the part of srcML that the serializer's Java loading reads: a unit holding each
// top-level class (its name and block), the methods and constructors declared directly in that
// block (their names, and the names of their parameters and locals inside decl elements), and
// comments as comment elements. Everything else stays as text, as in srcML.
//
// Usage: src2srcml.exe [--option ...] INPUT.java [OUTPUT.xml]
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace SrcMLStandIn
{
    internal enum TokenKind { Space, Comment, Word, Literal, Symbol }

    internal class Token
    {
        public TokenKind Kind;
        public string Text;
    }

    internal class Converter
    {
        private static readonly HashSet<string> NotTypes = new HashSet<string> {
            "return", "new", "throw", "else", "case", "default", "break", "continue", "do", "if",
            "for", "while", "switch", "try", "catch", "finally", "synchronized", "assert", "this",
            "super", "instanceof", "yield", "goto", "import", "package", "class", "interface", "enum" };
        private static readonly HashSet<string> Modifiers = new HashSet<string> {
            "public", "protected", "private", "static", "final", "abstract", "native",
            "synchronized", "transient", "volatile", "strictfp", "default" };

        private readonly List<Token> tokens;
        // Markup written before and after a token, by token index.
        private readonly Dictionary<int, StringBuilder> before = new Dictionary<int, StringBuilder>();
        private readonly Dictionary<int, StringBuilder> after = new Dictionary<int, StringBuilder>();

        public Converter(string source)
        {
            tokens = Tokenize(source);
        }

        #region Tokens

        private static List<Token> Tokenize(string s)
        {
            List<Token> result = new List<Token>();
            int i = 0;
            while (i < s.Length)
            {
                int start = i;
                TokenKind kind;
                char c = s[i];
                if (char.IsWhiteSpace(c))
                {
                    while (i < s.Length && char.IsWhiteSpace(s[i])) i++;
                    kind = TokenKind.Space;
                }
                else if (c == '/' && i + 1 < s.Length && s[i + 1] == '/')
                {
                    while (i < s.Length && s[i] != '\n') i++;
                    kind = TokenKind.Comment;
                }
                else if (c == '/' && i + 1 < s.Length && s[i + 1] == '*')
                {
                    int end = s.IndexOf("*/", i + 2, StringComparison.Ordinal);
                    i = end < 0 ? s.Length : end + 2;
                    kind = TokenKind.Comment;
                }
                else if (c == '"' && string.CompareOrdinal(s, i, "\"\"\"", 0, 3) == 0)
                {
                    int end = s.IndexOf("\"\"\"", i + 3, StringComparison.Ordinal);
                    i = end < 0 ? s.Length : end + 3;
                    kind = TokenKind.Literal;
                }
                else if (c == '"' || c == '\'')
                {
                    i++;
                    while (i < s.Length && s[i] != c && s[i] != '\n')
                        i += s[i] == '\\' ? 2 : 1;
                    i = Math.Min(i + 1, s.Length);
                    kind = TokenKind.Literal;
                }
                else if (char.IsLetterOrDigit(c) || c == '_' || c == '$')
                {
                    while (i < s.Length && (char.IsLetterOrDigit(s[i]) || s[i] == '_' || s[i] == '$')) i++;
                    kind = TokenKind.Word;
                }
                else
                {
                    i++;
                    kind = TokenKind.Symbol;
                }
                result.Add(new Token { Kind = kind, Text = s.Substring(start, i - start) });
            }
            return result;
        }

        private bool Is(int i, string text)
        {
            return i >= 0 && i < tokens.Count && tokens[i].Text == text;
        }

        private bool IsName(int i)
        {
            return i >= 0 && i < tokens.Count && tokens[i].Kind == TokenKind.Word && !char.IsDigit(tokens[i].Text[0]);
        }

        /// <summary>The next token at or after i that is neither space nor comment.</summary>
        private int Next(int i)
        {
            while (i < tokens.Count && (tokens[i].Kind == TokenKind.Space || tokens[i].Kind == TokenKind.Comment)) i++;
            return i;
        }

        private int Previous(int i)
        {
            while (i >= 0 && (tokens[i].Kind == TokenKind.Space || tokens[i].Kind == TokenKind.Comment)) i--;
            return i;
        }

        /// <summary>The index of the bracket that closes the one at i.</summary>
        private int Match(int i)
        {
            string open = tokens[i].Text, close = open == "{" ? "}" : open == "(" ? ")" : "]";
            int depth = 0;
            for (; i < tokens.Count; i++)
            {
                if (tokens[i].Text == open) depth++;
                else if (tokens[i].Text == close && --depth == 0) return i;
            }
            return tokens.Count - 1;
        }

        /// <summary>Wraps tokens first to last in an element; outer elements are wrapped first.</summary>
        private void Wrap(int first, int last, string element)
        {
            Add(before, first).Append("<" + element + ">");
            Add(after, last).Insert(0, "</" + element + ">");
        }

        private static StringBuilder Add(Dictionary<int, StringBuilder> marks, int i)
        {
            StringBuilder sb;
            if (!marks.TryGetValue(i, out sb))
                marks[i] = sb = new StringBuilder();
            return sb;
        }

        #endregion

        #region Structure

        /// <summary>
        /// Finds the top-level classes; other top-level declarations stay text.
        /// </summary>
        private void ParseUnit()
        {
            int start = 0;
            for (int i = Next(0); i < tokens.Count; i = Next(i + 1))
            {
                if (Is(i, "{"))
                {
                    int end = Match(i);
                    int keyword = FindKeyword(start, i, "class");
                    if (keyword >= 0 && IsName(Next(keyword + 1)))
                    {
                        int name = Next(keyword + 1);
                        Wrap(Next(start), end, "class");
                        Wrap(name, name, "name");
                        Wrap(i, end, "block");
                        ParseClassBody(i, end, tokens[name].Text);
                    }
                    i = end;
                    start = end + 1;
                }
                else if (Is(i, ";"))
                    start = i + 1;
                else if (Is(i, "("))
                    i = Match(i);
            }
        }

        /// <summary>The index of the next ; at this level, skipping bracketed parts.</summary>
        private int EndOfStatement(int i, int limit)
        {
            for (; i < limit && !Is(i, ";"); i++)
                if (Is(i, "(") || Is(i, "{") || Is(i, "["))
                    i = Match(i);
            return i;
        }

        private int FindKeyword(int from, int to, string keyword)
        {
            for (int i = from; i < to; i++)
                if (tokens[i].Kind == TokenKind.Word && tokens[i].Text == keyword && !Is(Previous(i - 1), "."))
                    return i;
            return -1;
        }

        /// <summary>
        /// Walks the members of a class block, marking its methods and constructors; fields,
        /// initializers and nested types stay text.
        /// </summary>
        private void ParseClassBody(int open, int close, string className)
        {
            int start = open + 1;
            for (int i = Next(open + 1); i < close; i = Next(i + 1))
            {
                if (Is(i, "@"))
                {
                    int annotation = Next(i + 1);
                    while (Is(Next(annotation + 1), ".")) annotation = Next(Next(annotation + 1) + 1);
                    if (Is(Next(annotation + 1), "("))
                        annotation = Match(Next(annotation + 1));
                    i = annotation;
                }
                else if (Is(i, ";"))
                    start = i + 1;
                else if (Is(i, "="))
                {
                    // A field with an initializer: text up to its end.
                    i = EndOfStatement(i, close);
                    start = i + 1;
                }
                else if (Is(i, "class") || Is(i, "interface") || Is(i, "enum"))
                {
                    // A nested type: text up to the end of its body.
                    while (i < close && !Is(i, "{")) i++;
                    i = Match(i);
                    start = i + 1;
                }
                else if (Is(i, "{"))
                {
                    // An initializer block.
                    i = Match(i);
                    start = i + 1;
                }
                else if (Is(i, "(") && IsName(Previous(i - 1)))
                {
                    int name = Previous(i - 1);
                    int parameters = Match(i);
                    int j = Next(parameters + 1);
                    while (j < close && !Is(j, "{") && !Is(j, ";")) j = Next(j + 1);
                    int end = Is(j, "{") ? Match(j) : j;
                    bool constructor = tokens[name].Text == className && !HasType(start, name);
                    Wrap(Next(start), end, constructor ? "constructor" : "function");
                    Wrap(name, name, "name");
                    MarkParameters(i, parameters);
                    if (Is(j, "{"))
                        MarkLocals(j, end);
                    i = end;
                    start = end + 1;
                }
            }
        }

        /// <summary>Whether a return type stands between the member's start and its name.</summary>
        private bool HasType(int start, int name)
        {
            for (int i = Next(start); i < name; i = Next(i + 1))
            {
                if (Is(i, "@"))
                {
                    i = Next(i + 1);
                    if (Is(Next(i + 1), "(")) i = Match(Next(i + 1));
                }
                else if (Is(i, "<"))
                    i = SkipTypeArguments(i) - 1;
                else if (!Modifiers.Contains(tokens[i].Text))
                    return true;
            }
            return false;
        }

        private int SkipTypeArguments(int i)
        {
            int depth = 0;
            for (; i < tokens.Count; i++)
            {
                if (Is(i, "<")) depth++;
                else if (Is(i, ">") && --depth == 0) return i + 1;
                else if (Is(i, ";") || Is(i, "{") || Is(i, "(") || Is(i, ")")) return i;
            }
            return i;
        }

        private void MarkParameters(int open, int close)
        {
            int first = Next(open + 1);
            int depth = 0;
            for (int i = first; i <= close; i = Next(i + 1))
            {
                if (Is(i, "<") || Is(i, "(")) depth++;
                else if ((Is(i, ">") || Is(i, ")")) && depth > 0) depth--;
                else if (depth == 0 && (Is(i, ",") || i == close))
                {
                    int name = Previous(i - 1);
                    while (Is(name, "]")) name = Previous(Previous(name - 1) - 1);
                    if (IsName(name) && first < i)
                    {
                        Wrap(first, name, "decl");
                        Wrap(name, name, "name");
                    }
                    first = Next(i + 1);
                }
            }
        }

        /// <summary>
        /// Marks the local declarations of a method body: at each statement start (and in for,
        /// catch and resource headers) a type followed by a name and then =, ;, ,, : or ).
        /// </summary>
        private void MarkLocals(int open, int close)
        {
            bool statementStart = true;
            for (int i = Next(open + 1); i < close; i = Next(i + 1))
            {
                string text = tokens[i].Text;
                if (statementStart && IsName(i) && !NotTypes.Contains(text))
                {
                    int end = Declaration(i);
                    if (end >= 0)
                    {
                        i = end;
                        statementStart = false;
                        continue;
                    }
                }
                statementStart = text == "{" || text == "}" || text == ";" || text == ":" ||
                    (text == "(" && (Is(Previous(i - 1), "for") || Is(Previous(i - 1), "catch") || Is(Previous(i - 1), "try")));
            }
        }

        /// <summary>
        /// Marks a declaration starting at i and returns the index of its last name, or -1 when
        /// the tokens there are not a declaration.
        /// </summary>
        private int Declaration(int i)
        {
            int first = i;
            while (Modifiers.Contains(tokens[i].Text)) i = Next(i + 1);
            if (!IsName(i) || NotTypes.Contains(tokens[i].Text)) return -1;
            i = Next(i + 1);
            while (Is(i, ".") && IsName(Next(i + 1))) i = Next(Next(i + 1) + 1);
            if (Is(i, "<")) i = Next(SkipTypeArguments(i));
            while (Is(i, "[") && Is(Next(i + 1), "]")) i = Next(Next(i + 1) + 1);
            if (!IsName(i) || NotTypes.Contains(tokens[i].Text)) return -1;
            int name = i;
            int next = Next(name + 1);
            if (!(Is(next, "=") || Is(next, ";") || Is(next, ",") || Is(next, ":") || Is(next, ")") || Is(next, "[")))
                return -1;
            Wrap(first, name, "decl");
            Wrap(name, name, "name");
            // Further names of the same declaration, as in "int a = 1, b;".
            int depth = 0;
            for (int j = next; j < tokens.Count && !(depth == 0 && (Is(j, ";") || Is(j, ")") || Is(j, ":"))); j = Next(j + 1))
            {
                if (Is(j, "(") || Is(j, "{") || Is(j, "[") || Is(j, "<")) depth++;
                else if (Is(j, ")") || Is(j, "}") || Is(j, "]") || Is(j, ">")) depth--;
                else if (depth == 0 && Is(j, ",") && IsName(Next(j + 1)))
                {
                    name = Next(j + 1);
                    Wrap(name, name, "decl");
                    Wrap(name, name, "name");
                }
            }
            return name;
        }

        #endregion

        public string ToSrcML()
        {
            ParseUnit();
            StringBuilder xml = new StringBuilder();
            xml.Append("<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>\n");
            // The unit element here carries no language attribute, while src2srcml writes the
            // unit's language on it.
            xml.Append("<unit xmlns=\"http://www.sdml.info/srcML/src\">");
            for (int i = 0; i < tokens.Count; i++)
            {
                StringBuilder marks;
                if (before.TryGetValue(i, out marks)) xml.Append(marks);
                // Comment elements get no type attribute here, while src2srcml marks each one as a
                // line or a block comment.
                if (tokens[i].Kind == TokenKind.Comment) xml.Append("<comment>");
                xml.Append(Escape(tokens[i].Text));
                if (tokens[i].Kind == TokenKind.Comment) xml.Append("</comment>");
                if (after.TryGetValue(i, out marks)) xml.Append(marks);
            }
            xml.Append("</unit>\n");
            return xml.ToString();
        }

        private static string Escape(string text)
        {
            StringBuilder sb = new StringBuilder(text.Length);
            foreach (char c in text)
            {
                if (c == '&') sb.Append("&amp;");
                else if (c == '<') sb.Append("&lt;");
                else if (c == '>') sb.Append("&gt;");
                else if (c >= ' ' || c == '\n' || c == '\r' || c == '\t') sb.Append(c);
            }
            return sb.ToString();
        }
    }

    internal static class Program
    {
        private static int Main(string[] args)
        {
            // Options are --name=value or --name value, as in "--encoding UTF-8 --language=Java".
            List<string> files = new List<string>();
            for (int i = 0; i < args.Length; i++)
            {
                // Options, and their values too, are only skipped and change nothing here, while
                // src2srcml acts on them, as when --language chooses the parser.
                if (!args[i].StartsWith("--"))
                    files.Add(args[i]);
                else if (!args[i].Contains("="))
                    i++;
            }
            if (files.Count < 1)
            {
                Console.Error.WriteLine("usage: src2srcml [--option ...] INPUT.java [OUTPUT.xml]");
                return 1;
            }
            // The input is always parsed as Java, whatever its file extension, while src2srcml
            // picks the language from the extension or the options.
            string srcml = new Converter(File.ReadAllText(files[0])).ToSrcML();
            if (files.Count > 1)
                File.WriteAllText(files[1], srcml, new UTF8Encoding(false));
            else
                Console.Out.Write(srcml);
            return 0;
        }
    }
}
