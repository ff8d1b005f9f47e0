/*
 * Pretty-prints a JSON string in one pass, character by character. Outside strings it breaks the
 * line after { [ and commas and before } ], indents four spaces per level, and adds a space after
 * colons. Inside strings every character is copied unchanged. It only adds whitespace, so any
 * whitespace already in the input stays.
 */
using System.Linq;
using System.Text;

namespace Alsaren.IUS.Common.Utilities
{
    class JsonFormatter
    {
        public static string FormatJson(string str)
        {
            int indentation = 0;
            bool quoted = false;
            var sb = new StringBuilder();

            for (int i = 0; i < str.Length; i++)
            {
                char ch = str[i];

                switch (ch)
                {
                    case '{':
                    case '[':
                        sb.Append(ch);
                        if (!quoted)
                        {
                            sb.AppendLine();
                            Enumerable.Range(0, ++indentation).ToList().ForEach(item => sb.Append(IndentString));
                        }
                        break;
                    case '}':
                    case ']':
                        if (!quoted)
                        {
                            sb.AppendLine();
                            // The indentation is reduced before the closing bracket is written, so
                            // the bracket lines up with the line that opened it.
                            Enumerable.Range(0, --indentation).ToList().ForEach(item => sb.Append(IndentString));
                        }
                        sb.Append(ch);
                        break;
                    case '"':
                        sb.Append(ch);
                        // A quote toggles string mode only after an even number of backslashes. In
                        // "a\"b" the quote after one backslash does not end the string, but after
                        // two backslashes it does.
                        bool escaped = false;
                        int index = i;
                        while (index > 0 && str[--index] == '\\')
                            escaped = !escaped;
                        if (!escaped)
                            quoted = !quoted;
                        break;
                    case ',':
                        sb.Append(ch);
                        if (!quoted)
                        {
                            sb.AppendLine();
                            Enumerable.Range(0, indentation).ToList().ForEach(item => sb.Append(IndentString));
                        }
                        break;
                    case ':':
                        sb.Append(ch);
                        if (!quoted)
                            sb.Append(" ");
                        break;
                    default:
                        sb.Append(ch);
                        break;
                }
            }

            return sb.ToString();
        }

        const string IndentString = "    ";
    }
}
